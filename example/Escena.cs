using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

//La escena que Unity cargaría: los objetos que el reproductor alcanza por campo público o por GameObject.Find
public static class Escena {

	static GameObject Objeto(string nombre, GameObject padre, bool activo, params Type[] tipos){
		GameObject objeto = new GameObject (nombre, tipos);
		if (padre != null) {
			objeto.transform.SetParent (padre.transform);
		}
		objeto.SetActive (activo);
		return objeto;
	}

	//Los objetos de la interfaz tienen un RectTransform
	static GameObject UI(string nombre, GameObject padre, bool activo, params Type[] tipos){
		return Objeto (nombre, padre, activo, tipos.Prepend (typeof(RectTransform)).ToArray ());
	}

	static Text Texto(string nombre, GameObject padre){
		return UI (nombre, padre, true, typeof(Text)).GetComponent<Text> ();
	}

	public static DescomponerImagen Construir(string servicio){
		Motor.Reiniciar ();
		GameObject overlay = UI ("Overlay Canvas", null, true, typeof(Canvas));
		overlay.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width, Screen.height);
		UI ("Floor Canvas", null, true, typeof(Canvas));
		GameObject cabeza = Objeto ("Head", Objeto ("CardboardMain", null, true, typeof(Cardboard)), true, typeof(CardboardHead));
		GameObject camara = Objeto ("Main Camera", cabeza, true, typeof(Camera), typeof(NavegacionProyectos));
		GameObject cursor = Objeto ("Gaze Pointer Cursor", camara, true);
		Objeto ("FPSController", null, true, typeof(FirstPersonController));
		Objeto ("EventSystem", null, true, typeof(GazeInputModule), typeof(StandaloneInputModule)).GetComponent<GazeInputModule> ().cursor = cursor;

		DescomponerImagen d = Objeto ("Reproductor", null, true, typeof(DescomponerImagen)).GetComponent<DescomponerImagen> ();
		d.rutaServicio = servicio;

		//Etiqueta de los puntos calientes
		d.EtiquetaPlano = UI ("EtiquetaPlano", null, true);
		d.ObjetoTitulo = UI ("ObjetoTitulo", d.EtiquetaPlano, true);
		Texto ("Texto", d.ObjetoTitulo);
		d.ObjetoDescripcion = UI ("ObjetoDescripcion", d.EtiquetaPlano, true);
		Texto ("Texto", d.ObjetoDescripcion);
		d.ObjetoAccion = UI ("ObjetoAccion", d.EtiquetaPlano, false, typeof(Button));
		Texto ("Texto", d.ObjetoAccion);

		//Prefabs
		GameObject prefabs = Objeto ("Prefabs", null, false);
		d.Boton = UI ("Boton", prefabs, true, typeof(Button), typeof(Text));
		UI ("Pulsar", d.Boton, true, typeof(Image));
		UI ("Logo", d.Boton, true, typeof(Image));
		d.Boton2 = UI ("Boton2", prefabs, true, typeof(Text));
		UI ("Pulsar", UI ("Boton", d.Boton2, true, typeof(Image), typeof(Button)), true, typeof(Image));
		UI ("Borrar", d.Boton2, true, typeof(Button));
		UI ("Logo", d.Boton2, true, typeof(Image));
		d.Boton3 = UI ("Boton3", prefabs, true, typeof(Button), typeof(Image));
		Texto ("Texto", d.Boton3);
		d.Esferas = Objeto ("Esferas", prefabs, true, typeof(MeshRenderer), typeof(SphereCollider));
		d.Esferas.GetComponent<MeshRenderer> ().materials = new Material[] { new Material ("Esfera") };
		d.Esferas.transform.localScale = new Vector3 (4, 4, 4);

		//Menú principal
		d.PanelExpImp = UI ("PanelExpImp", overlay, true);
		GameObject cerrarSesion = UI ("CerrarSesion", d.PanelExpImp, true, typeof(Button), typeof(Image));
		cerrarSesion.GetComponent<Button> ().interactable = false;
		d.CerrarSesion = Texto ("Texto", cerrarSesion);
		UI ("DropIdioma", d.PanelExpImp, true, typeof(Dropdown));
		GameObject acercaDe = UI ("AcercaDe", d.PanelExpImp, true, typeof(Button));
		d.Acercade = Texto ("Texto", acercaDe);
		acercaDe.GetComponent<Button> ().onClick.AddListener (() => d.PanelAcercaDe.SetActive (true));
		d.Salir = Texto ("Texto", UI ("Salir", d.PanelExpImp, true, typeof(Button)));
		UI ("InputNombreProyecto", overlay, true, typeof(InputField));

		//Paneles
		d.PanelProyectosOnline = UI ("PanelProyectosOnline", UI ("PanelProyectos", overlay, true), false, typeof(GridLayoutGroup));
		d.scrolls = UI ("ScrollbarProyectos", overlay, false, typeof(Scrollbar));
		d.mascara = UI ("mascara", overlay, false);
		d.PanelAcercaDe = UI ("PanelAcercaDe", overlay, false);
		d.AboutText = Texto ("AboutText", d.PanelAcercaDe);
		d.About2Text = Texto ("About2Text", d.PanelAcercaDe);
		GameObject aceptarAcercaDe = UI ("Aceptar", d.PanelAcercaDe, true, typeof(Button));
		d.Aceptar2Text = Texto ("Texto", aceptarAcercaDe);
		aceptarAcercaDe.GetComponent<Button> ().onClick.AddListener (() => d.PanelAcercaDe.SetActive (false));
		d.PanelLogin = UI ("PanelLogin", overlay, false);
		d.NombreUsuario = Texto ("Placeholder", UI ("LogearUsuario", d.PanelLogin, true, typeof(InputField)));
		d.Contra = Texto ("Placeholder", UI ("LogearPass", d.PanelLogin, true, typeof(InputField)));
		d.Codigo = Texto ("Placeholder", UI ("LogearCodigo", d.PanelLogin, true, typeof(InputField)));
		d.Aceptar3Text = Texto ("Texto", UI ("Aceptar", d.PanelLogin, true, typeof(Button)));
		d.CancelarText2 = Texto ("Texto", UI ("Cancelar", d.PanelLogin, true, typeof(Button)));
		d.Buscador = UI ("Buscador", overlay, false);
		d.HolderBuscador = Texto ("Placeholder", UI ("InputBuscador", d.Buscador, true, typeof(InputField)));
		d.PanelBorrarProyecto = UI ("PanelBorrarProyecto", overlay, false);
		Texto ("TextoBorrado", d.PanelBorrarProyecto);
		d.CancelarText = Texto ("Texto", UI ("Cancelar", d.PanelBorrarProyecto, true, typeof(Button)));
		d.PanelDescargar = UI ("PanelDescargar", overlay, false);
		Texto ("TextoDescarga", d.PanelDescargar);
		UI ("ScrollbarDescarga", d.PanelDescargar, true, typeof(Scrollbar));
		d.BotonAceptar = UI ("BotonAceptar", d.PanelDescargar, true, typeof(Button));
		d.AceptarText = Texto ("Texto", d.BotonAceptar);
		d.BotonAceptar.GetComponent<Button> ().onClick.AddListener (() => d.PanelDescargar.SetActive (false));
		d.PanelProgresoCarga = UI ("PanelProgresoCarga", overlay, false);
		Texto ("TextoCarga", d.PanelProgresoCarga);
		UI ("ScrollbarCargarPro", d.PanelProgresoCarga, true, typeof(Scrollbar));
		UI ("ScrollbarCargarEsc", d.PanelProgresoCarga, true, typeof(Scrollbar));

		//Menú del proyecto abierto
		d.PanelMenu = UI ("PanelMenu", overlay, false);
		foreach (string flecha in new string[] { "FlechaIzq", "FlechaDer", "FlechaArr", "FlechaAbj" }) {
			UI (flecha, d.PanelMenu, true, typeof(Button));
		}
		UI ("Acelerometro", d.PanelMenu, true, typeof(Toggle));
		UI ("InputVelo", d.PanelMenu, true, typeof(InputField));
		d.PanelMenuEscenas = UI ("PanelMenuEscenas", overlay, false, typeof(GridLayoutGroup));
		d.Logo = UI ("Logo", overlay, false, typeof(Image));
		camara.GetComponent<NavegacionProyectos> ().NombreProyecto = UI ("NombreProyecto", overlay, false, typeof(InputField));

		//Recursos: traducciones, fuentes, iconos de las esferas (en blanco) y el material del cielo
		d.Textos2 = Texto ("Textos2", prefabs);
		d.Textos2.text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Textos2.txt"));
		d.Fuentes = new string[] { "Arial", "Comic", "Segoe", "Stencil", "Times" }.Select (n => new Font { name = n }).ToArray ();
		d.Iconos = new string[] { "IconoArchivo", "IconoHabitacion", "IconoLink", "IconoEntorno", "IconoInformacion" }.Select (n => new Texture2D (64, 64) { name = n }).ToArray ();
		d.MatCub = new Material ("MatCub");
		//La escena guarda los textos en español: los que CambiarIdioma escribe con DropIdioma en 0
		d.CambiarIdioma ();
		return d;
	}
}
