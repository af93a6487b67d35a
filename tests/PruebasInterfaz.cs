using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

//Idioma, realidad virtual, cámara, paneles, enlace y salida
public class PruebasInterfaz : Prueba
{
    public PruebasInterfaz()
    {
        Datos.Casa(Proyectos);
        Iniciar();
    }

    [Fact]
    public void IdiomaEscribeLosTextosInglesesYVuelveAlEspanol()
    {
        Assert.Equal("Acerca de", Texto("AcercaDe"));
        Ordenes("elegir DropIdioma 1", "llamar CambiarIdioma", "clic AcercaDe");
        Assert.Equal(("Log out", "Search...", "Accept"), (D.CerrarSesion.text, D.HolderBuscador.text, D.Aceptar3Text.text));
        Assert.StartsWith("Zentrix Home VR Player v1.04.01 \n\nThis application", Texto("PanelAcercaDe/AboutText"));
        Ordenes("clic PanelAcercaDe/Aceptar");
        Assert.False(D.PanelAcercaDe.activeSelf);
        Ordenes("llamar VisualizarProyectosOffline", "clic BPCasa/Borrar");
        Assert.Equal("Do you want to delete the project  Casa ?", Texto("TextoBorrado"));

        Ordenes("elegir DropIdioma 0", "llamar CambiarIdioma", "clic BPCasa/Borrar");
        Assert.Equal(("Cerrar Sesion", "Introduce codigo..."), (D.CerrarSesion.text, D.Codigo.text));
        Assert.Equal("¿Deseas eliminar el proyecto  Casa ?", Texto("TextoBorrado"));
    }

    [Fact]
    public void RealidadVirtualCambiaCardboardCanvasYModulosEnAmbosSentidos()
    {
        AbrirOffline("Casa");
        GameObject eventos = Objeto("EventSystem");
        Ordenes("llamar realidadvirtual", "fotogramas 1");
        Assert.True(Objeto("CardboardMain").GetComponent<Cardboard>().VRModeEnabled);
        Assert.Equal((false, true), (Objeto("Overlay Canvas").GetComponent<Canvas>().enabled, Objeto("Floor Canvas").GetComponent<Canvas>().enabled));
        Assert.Equal((true, false), (eventos.GetComponent<GazeInputModule>().enabled, eventos.GetComponent<StandaloneInputModule>().enabled));
        Assert.True(eventos.GetComponent<GazeInputModule>().cursor.activeSelf);

        Ordenes("llamar realidadvirtual", "fotogramas 1");
        Assert.False(Objeto("CardboardMain").GetComponent<Cardboard>().VRModeEnabled);
        Assert.Equal((true, false), (Objeto("Overlay Canvas").GetComponent<Canvas>().enabled, Objeto("Floor Canvas").GetComponent<Canvas>().enabled));
        Assert.Equal((false, true), (eventos.GetComponent<GazeInputModule>().enabled, eventos.GetComponent<StandaloneInputModule>().enabled));
        Assert.False(eventos.GetComponent<GazeInputModule>().cursor.activeSelf);

        Ordenes("llamar visualizarEtiqueta");
        Assert.True(D.ObjetoTitulo.activeSelf && D.ObjetoDescripcion.activeSelf && D.ObjetoAccion.activeSelf);
    }

    [Fact]
    public void FlechasGiranLaVistaMientrasSeMantienenYElZoomQuedaEntre30Y100()
    {
        AbrirOffline("Casa");
        Ordenes("llamar MovDerCam", "fotogramas 10", "llamar StopDerCam", "llamar MovArrCam", "fotogramas 4", "llamar StopArrCam", "fotogramas 3");
        Assert.Equal(new Vector3(-4, 10, 0), Camera.main.transform.localEulerAngles);
        Ordenes("llamar MovIzqCam", "fotogramas 3", "llamar StopIzqCam", "llamar MovAbjCam", "fotogramas 4", "llamar StopAbjCam");
        Assert.Equal(new Vector3(0, 7, 0), Camera.main.transform.localEulerAngles);

        Ordenes("llamar MovZoomAum", "fotogramas 40", "llamar StopZoomAum");
        Assert.Equal(30, Camera.main.fieldOfView);
        Ordenes("llamar MovZoomDis", "fotogramas 80", "llamar StopZoomDis");
        Assert.Equal(100, Camera.main.fieldOfView);
    }

    [Fact]
    public void AcelerometroCambiaLasFlechasPorLaCabezaDeCardboard()
    {
        AbrirOffline("Casa");
        Ordenes("marcar Acelerometro si", "llamar Acelerometro");
        Assert.False(Objeto("FlechaDer").GetComponent<Button>().interactable);
        Assert.True(Objeto("CardboardMain").GetComponent<Cardboard>().enabled && Objeto("Head").GetComponent<CardboardHead>().enabled);
        Ordenes("llamar MovDerCam", "fotogramas 5", "llamar StopDerCam", "llamar SalirMenu");
        Assert.Equal(0, Camera.main.transform.localEulerAngles.y);
        Assert.False(Objeto("FPSController").GetComponent<FirstPersonController>().enabled);

        Ordenes("marcar Acelerometro no", "llamar Acelerometro");
        Assert.True(Objeto("FlechaDer").GetComponent<Button>().interactable);
        Assert.False(Objeto("CardboardMain").GetComponent<Cardboard>().enabled || Objeto("Head").GetComponent<CardboardHead>().enabled);
    }

    [Fact]
    public void TabPasaDelUsuarioALaContrasenaYVuelve()
    {
        Ordenes("llamar MostrarPanelLogin", "escribir LogearUsuario ana", "tecla Tab");
        Assert.True(Objeto("LogearPass").GetComponent<InputField>().isFocused);
        Ordenes("tecla Tab");
        Assert.True(Objeto("LogearUsuario").GetComponent<InputField>().isFocused);
    }

    [Fact]
    public void EnlaceAbreLaPaginaYSalirTerminaElAnfitrion()
    {
        bool termino = false;
        Action alSalir = () => termino = true;
        Application.quitting += alSalir;
        Ordenes("llamar Enlace", "llamar salir");
        Application.quitting -= alSalir;
        Assert.Contains("OpenURL: https://www.vendor.example/ogo-home-vr/", Salida());
        Assert.True(termino);
    }
}
