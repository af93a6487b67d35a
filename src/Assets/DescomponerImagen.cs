using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;
using MySql.Data.MySqlClient;
using Assets.SimpleAndroidNotifications;
using System.Security.Cryptography;
using UnityEngine.Video;
using System.Net.Mail;


using GoogleMobileAds.Api;

public partial class DescomponerImagen : MonoBehaviour
{
    #region variablesexvel

   public Text CerrarSesion;
   public Text Acercade;
   public Text Salir;
   public Text AceptarText;
   public Text Aceptar2Text;
   public Text CancelarText;
   public Text AboutText;
   public Text About2Text;
   public Text Textos2;
   public Text NombreUsuario;
   public Text Contra;
   public Text Codigo;
   public Text Aceptar3Text;
   public Text CancelarText2;
   public Text HolderBuscador;

   private string CargandoProyecto = "Cargando Proyecto -Casa- Escena -Nueva-";
   private string ProyectoCargado = "Proyecto Cargado";
   private string DeseasEliminar = "¿Deseas eliminar el proyecto -Casa-?";
   private string ProyectoBorrado = "Proyecto -Casa- borrado";
   private string DescargandoArchivo = "Descargando archivo -Imagen-";
   private string ArchivoAlmacenadoI = "Archivo almacenado en la carpeta interna de descarga";
   private string ArchivoAlmacenadoR = "Archivo almacenado en la ruta - / storage /...-";
   private string CargandoProyecto2 = "Cargando Proyecto";
   private int idiomasel = 0;


    Texture2D[] ImagenPrimera;
    int contarimagenPrimera = 0;
    float tiempo3 = 0;
    int imagenPrimeraCargada = 0;
    int numeroProyectos = 0;

    int SelProyecto = -1;
    Color ColorSel = Color.white;


    private float Velocidad = 0.02f;
    private float tiempo = 0.0f;
    private float tiempo2 = 0.0f;

    int activar = 0;

    public List<string> Emails = new List<string>();
    public string NumTelefono = string.Empty;

    public GameObject Esferas;
    public GameObject EsferasAux;
    public int PuntoC = 0;
    public List<PuntosCaliente> PuntosEscena;
    public List<Texture2D[]> CubeMaps;
    public Material MatCub;

    public string latitud;

    public string longitud;
    public string IpWifi;
    public string NombreCuenta;

    public int contarInfo = 0;
    #endregion

    #region objetosunity

    public GameObject PanelBorrarProyecto;
    public GameObject mascara;
    public GameObject scrolls;
    public GameObject PanelMenuEscenas;
   public GameObject PanelMenu;
   public GameObject Boton;
   public GameObject Boton2;
   public GameObject Boton3;
   public GameObject PanelExpImp;
   public GameObject PanelProyectosOnline;
   public GameObject EtiquetaPlano;
   public GameObject ObjetoDescripcion;
   public GameObject ObjetoTitulo;
   public GameObject ObjetoAccion;
   public GameObject Logo;
   public GameObject PanelDescargar;
   public GameObject BotonAceptar;
   public Font[] Fuentes;
   public GameObject PanelProgresoCarga;
   public GameObject PanelLogin;
   public GameObject PanelAcercaDe;
   public GameObject Buscador;



   public List<string> IDSProyectos;
   int contarIconos = 0;
   public Texture2D[] Iconos;

   #endregion

   #region objetos public

   private string borrarProyecto = string.Empty;
   private string TipoUsuario = "0";

   #endregion


   /// <summary>
   /// cargas wwww
   /// </summary>
   #region cargaswww

   int contarLogos = 0;

   WWW Obtener;
   WWW Descargar;

   WWW DescargarIcono;
   WWW DescargarLogo;
   

   WWW Guardar;
   WWW GuardarInfo;
   

   int contarImagenes = 0;
   public List<Texture2D> IconosIMG;
   public List<Texture2D> LogosIMG;

   public string[][] RegistrosEscenas;
   public string[][] RegistrosProyectos;
   public string[][] RegistrosPuntosCalientes;
   public string[][] RegistroUsuarios;

   int obtenerDatos = 0;
   int cargarNEntorno = 0;
   int guardarDatos = 0;

   #endregion



   private string config = "app_db;localhost;root;DB_PASSWORD";



   #region variables

   #region variablesmoverCamara

   GameObject SelEscena;

   int maxPuntos = 0;
   int NumPuntos = 0;
   private string usuario = string.Empty;
   private string pass = string.Empty;

   int NumEscenasOnline = 0;
   int ContarEscenasOnline = 0;
   int ContarEscenasOnlineExp = 0;
   int ContarPuntosOnlineExp = 0;
   int IndiceProyectos = 0;
   int SelIndiceProyectos = 0;
   int IndiceEscenas = 0;


   string[] DesEscenaOnline;

   int contarEstadoGuardado = 0;



   int indicePunto = 0;
   GameObject Golpeado;

   int MoveDerCam = 0;
   int MoveIzqCam = 0;
   int MoveArrCam = 0;
   int MoveAbjCam = 0;
   int ZoomAu = 0;
   int ZoomDi = 0;



   #endregion


   private int idcreador = 0;

   public float vr = 0;
   private float TouchValor;

   Texture2D IMGLogo;
   int VerObtenerLogo = 0;

   BannerView bannerView;

   int versionP = 0;


   int verFueraEtiqueta = 0;

   private string codigo = string.Empty;

   private string rutaCarga = string.Empty;
   public string PuntoSel = string.Empty;

    string rutaServicio2 = "https://www.zenberio.example/";
   public string rutaServicio = "https://zenberio.example/";

   private WWW DescargaArchivo;   
   string MetaTags = string.Empty;

   int CursorAcercaDe = 0;

   int ProyectosOnOff = 0;

   int DescargaActiva = 0;

   #endregion


   #region cargarEntorno

   private void Start()
   {
      RenderSettings.skybox = null;

      PuntosEscena = new List<PuntosCaliente>();
      IconosIMG = new List<Texture2D>();
      IDSProyectos = new List<string>();

      CubeMaps = new List<Texture2D[]>();

      tiempo = 0.0f;

       StartCoroutine(obtenerUsuariosOnline());

       StartCoroutine(obtenerDatosOnlineP());


        GameObject.Find("CardboardMain").GetComponent<Cardboard>().EnableAlignmentMarker=false;

      GameObject.Find("Floor Canvas").GetComponent<Canvas>().enabled=false;

      if (Screen.width * 0.096f > 80)
      {
          PanelMenuEscenas.GetComponent<GridLayoutGroup>().cellSize = new Vector2(80, 80);
      }
      else {
          PanelMenuEscenas.GetComponent<GridLayoutGroup>().cellSize = new Vector2((Screen.width * 0.096f)-(Screen.height * 0.053f), (Screen.width * 0.096f) - (Screen.height * 0.053f));
      }
      PanelMenuEscenas.GetComponent<GridLayoutGroup>().spacing = new Vector2((GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width) * 0.0055f, ((GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width) * 0.0055f));
      PanelMenuEscenas.GetComponent<GridLayoutGroup>().padding.left = (int)((GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width) * 0.0055f);
       

       #if UNITY_ANDROID
       string appId = "ADMOB_AD_UNIT_ID";
       #else
       string appId = "unexpected_platform";
       #endif

       bannerView = new BannerView(appId, AdSize.SmartBanner, AdPosition.Bottom);

       bannerView.OnAdLoaded += HandleOnAdLoaded;
       bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
       bannerView.OnAdOpening += HandleOnAdOpened;
       bannerView.OnAdClosed += HandleOnAdClosed;
       bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

       bannerView.LoadAd(createAdRequest());


   }
   public void HandleOnAdLeavingApplication(object sender, EventArgs args)
   {
       print("HandleOnAdLeavingApplication event received.");
   }

   public void HandleOnAdLoaded(object sender, EventArgs args)
   {
       print("OnAdLoaded event received.");
   }

   public void HandleOnAdClosed(object sender, EventArgs args)
   {
       print("AdOpened event received.");

   }


   public void HandleOnAdOpened(object sender, EventArgs args)
   {
       print("AdOpened event received.");
   }

   public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
   {
       print("Interstitial Failed to load: " + args.Message);
   }


   public AdRequest createAdRequest()
   {
       return new AdRequest.Builder()
               .AddTestDevice("SIMULATOR")
               .AddTestDevice("TEST_DEVICE_ID")
               .Build();
   }


   public void CambiarIdioma()
   {
       if (GameObject.Find("DropIdioma").GetComponent<Dropdown>().value == 0)
       {
           CerrarSesion.text = "Cerrar Sesion";
           Acercade.text = "Acerca de";
           Salir.text = "Salir";

           CargandoProyecto = "Cargando Proyecto -Casa- Escena -Nueva-";
           ProyectoCargado = "Proyecto Cargado";
           DeseasEliminar = "¿Deseas eliminar el proyecto -Casa-?";
           ProyectoBorrado = "Proyecto -Casa- borrado";
           DescargandoArchivo = "Descargando archivo -Imagen-";
           ArchivoAlmacenadoI = "Archivo almacenado en la carpeta interna de descarga";
           ArchivoAlmacenadoR = "Archivo almacenado en la ruta - / storage /...-";
           CargandoProyecto2 = "Cargando Proyecto";

           AceptarText.text = "Aceptar";
           CancelarText.text = "Cancelar";

           AboutText.text = "Zentrix Home VR Player v1.04.01 \n\nEsta aplicación ha sido desarrollada por Zentrix software para ZenbeRio España. \n\nZenbeRio España \n\nC/ Calle Ejemplo, 1 \n00000 Ciudad Ejemplo \nwww.zenberio.example \ninfo@zenberio.example \n000 00 00 00 – 000 00 00 00 \n\nEn colaboración con SyvoDex";
           About2Text.text = "En el siguiente enlace podras visualizar la politica de la empresa conforme al uso de los datos de usuario.";
           Aceptar2Text.text = AceptarText.text;

           NombreUsuario.text = "Introduce Usuario...";
           Contra.text = "Introduce contraseña...";
           Codigo.text = "Introduce codigo...";
           HolderBuscador.text = "Buscador...";
           Aceptar3Text.text = AceptarText.text;
           CancelarText2.text = CancelarText.text;
           idiomasel = 0;
       }
       else
       {
           idiomasel = GameObject.Find("DropIdioma").GetComponent<Dropdown>().value;
           string[] IdiomaPartido = Textos2.text.Split('|');
           string[] NombrePartido = IdiomaPartido[1 + ((idiomasel - 1) * 19)].Split(':');
           CerrarSesion.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[2 + ((idiomasel - 1) * 19)].Split(':');
           Acercade.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[3 + ((idiomasel - 1) * 19)].Split(':');
           Salir.text = NombrePartido[1];

           NombrePartido = IdiomaPartido[4 + ((idiomasel - 1) * 19)].Split(':');
           CargandoProyecto = NombrePartido[1].Replace("\\n", "\n");
           NombrePartido = IdiomaPartido[5 + ((idiomasel - 1) * 19)].Split(':');
           ProyectoCargado = NombrePartido[1];
           NombrePartido = IdiomaPartido[6 + ((idiomasel - 1) * 19)].Split(':');
           DeseasEliminar = NombrePartido[1];
           NombrePartido = IdiomaPartido[7 + ((idiomasel - 1) * 19)].Split(':');
           ProyectoBorrado = NombrePartido[1];
           NombrePartido = IdiomaPartido[8 + ((idiomasel - 1) * 19)].Split(':');
           DescargandoArchivo = NombrePartido[1];
           NombrePartido = IdiomaPartido[9 + ((idiomasel - 1) * 19)].Split(':');
           ArchivoAlmacenadoI = NombrePartido[1];
           NombrePartido = IdiomaPartido[10 + ((idiomasel - 1) * 19)].Split(':');
           ArchivoAlmacenadoR = NombrePartido[1];
           NombrePartido = IdiomaPartido[11 + ((idiomasel - 1) * 19)].Split(':');
           CargandoProyecto2 = NombrePartido[1];



           NombrePartido = IdiomaPartido[12 + ((idiomasel - 1) * 19)].Split(':');
           AceptarText.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[13 + ((idiomasel - 1) * 19)].Split(':');
           CancelarText.text = NombrePartido[1];

           NombrePartido = IdiomaPartido[14 + ((idiomasel - 1) * 19)].Split(':');
            AboutText.text = NombrePartido[1].Replace("\\n","\n");
           NombrePartido = IdiomaPartido[15 + ((idiomasel - 1) * 19)].Split(':');
           About2Text.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[16 + ((idiomasel - 1) * 19)].Split(':');
           NombreUsuario.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[17 + ((idiomasel - 1) * 19)].Split(':');
           Contra.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[18 + ((idiomasel - 1) * 19)].Split(':');
           Codigo.text = NombrePartido[1];
           NombrePartido = IdiomaPartido[19 + ((idiomasel - 1) * 19)].Split(':');
           HolderBuscador.text = NombrePartido[1];
           Aceptar3Text.text = AceptarText.text;
           CancelarText2.text = CancelarText.text;
           Aceptar2Text.text = AceptarText.text;

       }
   }


   public void AbrirProyectoOnline()
   {
       scrolls.GetComponent<Scrollbar>().value = 0;

       StartCoroutine(obtenerDatosOnline());

   }
 
   #region siguienteanteriorescena

   public void SiguienteEscenas()
   {


       int index = 0;
       int sel = -1;
             for (index = 0; index < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count; index++)
		{                                                
             if(("B"+Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name == SelEscena.name) || 
                Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name==SelEscena.name ||
                ("BM"+Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name==SelEscena.name)) {sel=index; }

		 }


       if (sel < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count && sel!=-1)
       { 
       CargarEntorno(string.Empty, sel+1);}
   }


   public void AnteriorEscenas()
   {
       int index = 0;
       int sel = -1;

       for (index = 0; index < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count; index++)
       {
           if ((Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name == SelEscena.name) || ("B" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name == SelEscena.name)
              || ("BM" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[index].name == SelEscena.name)) { sel = index; }
       }


       if (sel > 0 && sel!=-1)
       { 
           CargarEntorno(string.Empty, sel - 1);
       }

   }

   public void EscenaInicial()
   {
       CargarEntorno(string.Empty, 0);
   }


   #endregion

   #region controlescamara

       #region flechascamara


   public void MovDerCam()
   {
       MoveDerCam = 1;
   }

   public void SalirMenu()
   {
       if (GameObject.Find("Acelerometro").GetComponent<Toggle>().isOn == true)
       {

           GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;

       }
   }


   public void StopDerCam()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       MoveDerCam = 0;
   }

   public void MovIzqCam()
   {
       MoveIzqCam = 1;
   }

   public void StopIzqCam()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       MoveIzqCam = 0;
   }


   public void MovArrCam()
   {
       MoveArrCam = 1;
   }

   public void StopArrCam()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       MoveArrCam = 0;
   }

   public void MovAbjCam()
   {
       MoveAbjCam = 1;
   }

   public void StopAbjCam()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       MoveAbjCam = 0;
   }

   public void MovZoomAum()
   {
       ZoomAu = 1;
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 1);
   }

   public void MovZoomDis()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 1);
       ZoomDi = 1;
   }

   public void StopZoomAum()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       ZoomAu = 0;
   }

   public void StopZoomDis()
   {
       GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeCameraRotation(0, 0, 0);
       ZoomDi = 0;
   }
       #endregion


   public void Acelerometro()
   {

       if (GameObject.Find("Acelerometro").GetComponent<Toggle>().isOn == true)
       {
           GameObject.Find("FlechaIzq").GetComponent<Button>().interactable = false;
           GameObject.Find("FlechaDer").GetComponent<Button>().interactable = false;
           GameObject.Find("FlechaArr").GetComponent<Button>().interactable = false;
           GameObject.Find("FlechaAbj").GetComponent<Button>().interactable = false;

           GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;

           GameObject.Find("CardboardMain").GetComponent<Cardboard>().enabled = true;
           GameObject.Find("Head").GetComponent<CardboardHead>().enabled = true;
       }
       else
       {
           GameObject.Find("FlechaIzq").GetComponent<Button>().interactable = true;
           GameObject.Find("FlechaDer").GetComponent<Button>().interactable = true;
           GameObject.Find("FlechaArr").GetComponent<Button>().interactable = true;
           GameObject.Find("FlechaAbj").GetComponent<Button>().interactable = true;

           GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;

           GameObject.Find("CardboardMain").GetComponent<Cardboard>().enabled = false;
           GameObject.Find("Head").GetComponent<CardboardHead>().enabled = false;
       }

   }


   public void VerPanelEsenas()
   {
       if (PanelMenuEscenas.activeSelf)
       {
           PanelMenuEscenas.SetActive(false);
       }
       else
       {
           PanelMenuEscenas.SetActive(true);
       }
   }

   #endregion



   public void volvermenu()
   {
        
        PanelMenu.SetActive(false);
       PanelExpImp.SetActive(true);
       PanelProyectosOnline.SetActive(true);
       mascara.SetActive(true);
       Descargar = null;
       ContarEscenasOnline = 0;
       NumEscenasOnline = 0;
       Logo.SetActive(false);
       CubeMaps.Clear();
       ImagenPrimera = null;
       contarimagenPrimera = 0;
       int index = 0;
       for (index = 0; index < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count; index++)
       {
           Destroy(Camera.main.GetComponent<NavegacionProyectos>().Escenas[index]);
       }
       foreach (Transform child in PanelMenuEscenas.transform)
       {
           Destroy(child.gameObject);
       }
       Camera.main.GetComponent<NavegacionProyectos>().Rotacion.Clear();
       Camera.main.GetComponent<NavegacionProyectos>().Escenas.Clear();
       bannerView.Show();
   }

    

    public void salir()
    {
        Application.Quit();
    }


    public void VerBuscador()
    {

        if (Buscador.activeSelf)
        {
            Buscador.SetActive(false);

        }
        else
        {
            Buscador.SetActive(true);
        }
    }


   #endregion

}
