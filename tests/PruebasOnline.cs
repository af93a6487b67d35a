using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//Los proyectos del servicio web, a través del servicio sustituto
public class PruebasOnline : Prueba
{
    string Servicio(params string[] ruta) => Path.Combine(ruta.Prepend(CarpetaServicio).ToArray());

    void DescargarMuseo()
    {
        Ordenes("llamar AbrirProyectoOnline");
        Hasta(() => GameObject.Find("BPMuseo"));
        Ordenes("clic BPMuseo");
        Hasta(() => GameObject.Find("Sala"));
    }

    public PruebasOnline()
    {
        Datos.Servicio(CarpetaServicio, Direccion + "1/Sala/3.jpg");
    }

    [Fact]
    public void AlArrancarPideElBannerYTraeLosProyectos()
    {
        ArrancarServicio();
        Iniciar();
        Hasta(() => D.RegistrosPuntosCalientes != null);
        Assert.Contains("Interstitial Failed to load: no ad network", Salida());

        //La última fila es la vacía que sigue al último '|'
        Assert.Equal(new[] { "1", "2", "" }, D.RegistrosProyectos[0]);
        Assert.Equal(new[] { "Museo", "Taller", null }, D.RegistrosProyectos[1]);
        Assert.Equal("Patio", D.RegistrosEscenas[1][1]);
        Assert.Equal("M3", D.RegistrosPuntosCalientes[1][2]);
    }

    [Fact]
    public void SinServicioElMenuSigueFuncionando()
    {
        Datos.Casa(Proyectos);
        Iniciar();
        Ordenes("llamar AbrirProyectoOnline");
        Hasta(() => D.PanelProyectosOnline.activeSelf);
        Ordenes("tocar 100 100");
        Assert.Empty(Hijos("PanelProyectosOnline"));
        Assert.DoesNotContain("Exception", Salida());
        Ordenes("llamar VisualizarProyectosOffline");
        Assert.Equal(new[] { "BPCasa", "BPOficina" }, Hijos("PanelProyectosOnline"));
    }

    [Fact]
    public void AbrirProyectoOnlineListaLosProyectosConSusIconosYLogos()
    {
        ArrancarServicio();
        Iniciar();
        Ordenes("llamar AbrirProyectoOnline");
        Hasta(() => D.IconosIMG.Count == 2);
        Assert.Equal(new[] { "BPMuseo", "BPTaller" }, Hijos("PanelProyectosOnline"));
        Assert.Equal(Pixel(Servicio("1", "Icono.jpg")), Objeto("BPMuseo/Pulsar").GetComponent<Image>().sprite.texture.Pixel());
        Assert.Equal(Pixel(Servicio("2", "Icono.jpg")), Objeto("BPTaller/Pulsar").GetComponent<Image>().sprite.texture.Pixel());

        Hasta(() => D.LogosIMG.Count == 2);
        Ordenes("llamar AbrirProyectoOnline");
        Hasta(() => GameObject.Find("BPTaller") && Objeto("BPTaller/Logo").GetComponent<Image>().sprite != null);
        RectTransform logo = (RectTransform)Objeto("BPTaller/Logo").transform;
        Assert.Equal(260, logo.GetComponent<Image>().sprite.rect.width);
        Assert.Equal((130f, 50f), (logo.sizeDelta.x, logo.sizeDelta.y));
    }

    [Fact]
    public void SinIconoNiLogoEnElServicioLosDemasSiguenEnSuSitio()
    {
        File.Delete(Servicio("1", "Icono.jpg"));
        File.Delete(Servicio("1", "Logo.png"));
        ArrancarServicio();
        Iniciar();
        DescargarMuseo();
        Assert.False(D.Logo.activeSelf);
        Assert.Equal(new[] { "M1", "M2" }, Hijos("Sala"));

        Ordenes("llamar volvermenu", "llamar AbrirProyectoOnline");
        Hasta(() => D.IconosIMG.Count == 2);
        Assert.Null(Objeto("BPMuseo/Pulsar").GetComponent<Image>().sprite);
        Assert.Equal(Pixel(Servicio("2", "Icono.jpg")), Objeto("BPTaller/Pulsar").GetComponent<Image>().sprite.texture.Pixel());
    }

    [Fact]
    public void LogearConCodigoOUsuarioYContrasenaHabilitaCerrarSesion()
    {
        ArrancarServicio();
        Iniciar();
        Button cerrar = Objeto("CerrarSesion").GetComponent<Button>();
        Hasta(() => D.RegistrosProyectos != null);
        Ordenes("llamar MostrarPanelLogin", "escribir LogearUsuario ana", "escribir LogearPass mala", "llamar logear");
        Hasta(() => GameObject.Find("BPTaller"));
        Assert.False(cerrar.interactable);
        Assert.Equal(new[] { "BPMuseo", "BPTaller" }, Hijos("PanelProyectosOnline"));

        Ordenes("llamar MostrarPanelLogin", "escribir LogearPass clave", "llamar logear");
        Assert.True(cerrar.interactable);
        Ordenes("llamar cerrarSesion");
        Assert.False(cerrar.interactable);
        Ordenes("llamar MostrarPanelLogin", "escribir LogearUsuario", "escribir LogearPass", "escribir LogearCodigo C2", "llamar logear");
        Assert.True(cerrar.interactable);
    }

    [Fact]
    public void BuscarOnlineSoloEntreLosAprobados()
    {
        ArrancarServicio();
        Iniciar();
        Ordenes("llamar AbrirProyectoOnline");
        Hasta(() => D.IconosIMG.Count == 2);
        Ordenes("llamar VerBuscador", "escribir InputBuscador oleo", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Equal(new[] { "BPMuseo" }, Hijos("PanelProyectosOnline"));
        Ordenes("escribir InputBuscador taller", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Empty(Hijos("PanelProyectosOnline"));
        Ordenes("escribir InputBuscador", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Equal(new[] { "BPMuseo" }, Hijos("PanelProyectosOnline"));
    }

    [Fact]
    public void DescargarUnProyectoLoGuardaLoAbreYLuegoSeAbreOffline()
    {
        //Un dispositivo con la coma decimal lee los números del servicio, que llevan punto
        CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        ArrancarServicio();
        Iniciar();
        DescargarMuseo();
        string museo = Path.Combine(Proyectos, "Museo");
        Assert.Equal(Pixel(Servicio("1", "Patio", "5.jpg")), Pixel(Path.Combine(museo, "Patio", "5.jpg")));
        Assert.Equal("Museo", File.ReadAllText(Path.Combine(Proyectos, "Proyectos.txt")));
        Assert.StartsWith("4|1|Pintura Óleo·Sala;0,0,0|1¿M1¿", File.ReadAllText(Path.Combine(museo, "Parametros.txt")));
        Assert.Equal(new[] { "M1", "M2" }, Hijos("Sala"));
        Assert.Equal(Pixel(Servicio("1", "Sala", "4.jpg")), Cielo());

        Ordenes("llamar volvermenu", "llamar VisualizarProyectosOffline", "fotogramas 1");
        Assert.Equal(new[] { "BPMuseo" }, Hijos("PanelProyectosOnline"));
        Ordenes("clic BPMuseo/Boton", "fotogramas 32", "llamar SiguienteEscenas");
        Assert.Equal(new[] { "M3" }, Hijos("Patio"));
        Assert.Equal(new Vector3(50, 0.5f, 0), Objeto("Patio/M3").transform.position);
    }

    [Fact]
    public void AbrirArchivoDescargaGuardaYDiceDonde()
    {
        ArrancarServicio();
        Iniciar();
        DescargarMuseo();
        Ordenes("tocar 640 485", "clic ObjetoAccion");
        string guardado = Path.Combine(Application.persistentDataPath, "3.jpg");
        Hasta(() => File.Exists(guardado));
        Assert.Equal(File.ReadAllBytes(Servicio("1", "Sala", "3.jpg")), File.ReadAllBytes(guardado));
        Assert.Equal("Archivo almacenado en la carpeta interna de descarga", Texto("TextoDescarga"));
        Assert.True(D.BotonAceptar.activeSelf);
        Assert.Contains("OpenURL: " + guardado, Salida());

        //Si la descarga falla no se guarda ni se abre nada
        File.Delete(guardado);
        File.Delete(Servicio("1", "Sala", "3.jpg"));
        Ordenes("clic ObjetoAccion");
        Hasta(() => D.BotonAceptar.activeSelf);
        Assert.False(File.Exists(guardado));
        Assert.Contains("404", Texto("TextoDescarga"));
        Assert.DoesNotContain("OpenURL", Salida());
    }

    [Fact]
    public void ExportarOnlineReemplazaLaCopiaYDescargarlaDevuelveElMismoProyecto()
    {
        Datos.Casa(Proyectos);
        File.AppendAllText(Servicio("proyectos.txt"), "3¿Casa¿1¿1¿1¿¿¿¿1¿1¿vieja|");
        File.AppendAllText(Servicio("escenas.txt"), "4¿Vieja¿3¿0,0,0|");
        File.AppendAllText(Servicio("puntos.txt"), Datos.PuntoOnline(4, "V1", 4, "0,0,50", "Información", "") + "|");
        string parametros = Path.Combine(Proyectos, "Casa", "Parametros.txt");
        string original = File.ReadAllText(parametros);
        ArrancarServicio();
        Iniciar();
        AbrirOffline("Casa");
        Ordenes("llamar ExportarEscenaOnline");
        Hasta(() => File.ReadAllText(Servicio("puntos.txt")).Contains("¿P4¿"));
        Ordenes("fotogramas 3");

        string[] proyectos = File.ReadAllText(Servicio("proyectos.txt")).Split('|');
        Assert.Equal("Casa¿1¿1¿1¿¿¿¿3¿2¿Playa Álamo", Assert.Single(proyectos, p => p.Contains("Casa")).Split('¿', 2)[1]);
        string id = Assert.Single(proyectos, p => p.Contains("Casa")).Split('¿')[0];
        string escenas = File.ReadAllText(Servicio("escenas.txt"));
        Assert.DoesNotContain("Vieja", escenas);
        Assert.Contains("¿Salon¿" + id + "¿0,0,0|", escenas);
        Assert.Equal(Pixel(Path.Combine(Proyectos, "Casa", "Cocina", "2.jpg")), Pixel(Servicio(id, "Cocina", "2.jpg")));
        string puntos = File.ReadAllText(Servicio("puntos.txt"));
        Assert.DoesNotContain("V1", puntos);
        Assert.All(new[] { "P1", "P2", "P3", "P4" }, p => Assert.Contains("¿" + p + "¿", puntos));

        Ordenes("llamar volvermenu", "llamar AbrirProyectoOnline");
        Hasta(() => GameObject.Find("BPCasa")?.GetComponent<Button>() != null);
        Ordenes("clic BPCasa");
        Hasta(() => GameObject.Find("Salon"));
        Ordenes("fotogramas 2");
        Assert.Equal(2, Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count);
        Regex sinIds = new Regex(@"\|\d+¿");
        Assert.Equal(sinIds.Replace(original, "|"), sinIds.Replace(File.ReadAllText(parametros), "|"));
    }

    [Fact]
    public void ExportarEscenasSinPuntosLasSubeTodas()
    {
        Datos.Casa(Proyectos);
        ArrancarServicio();
        Iniciar();
        AbrirOffline("Oficina");
        Ordenes("llamar ExportarEscenaOnline");
        Hasta(() => File.ReadAllText(Servicio("escenas.txt")).Contains("¿Despacho¿"));
        Ordenes("fotogramas 5");
        string id = File.ReadAllText(Servicio("proyectos.txt")).Split('|').Single(p => p.Contains("Oficina")).Split('¿')[0];
        Assert.Contains("¿Entrada¿" + id + "¿0,0,0|", File.ReadAllText(Servicio("escenas.txt")));
        Assert.Contains("¿Pasillo¿" + id + "¿0,0,0|", File.ReadAllText(Servicio("escenas.txt")));
        Assert.Equal(3, File.ReadAllText(Servicio("puntos.txt")).Split('|', StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void ConContarInfoEnCuatroSeGuardaLaInformacionDelDispositivo()
    {
        ArrancarServicio();
        Iniciar();
        D.Emails.AddRange(new[] { "ana@correo.example", "luis@correo.example" });
        Ordenes("campo NumTelefono 600100200", "campo latitud 40.4", "campo longitud -3.7", "campo IpWifi wifi-casa", "campo NombreCuenta ana", "campo contarInfo 4");
        Hasta(() => File.Exists(Servicio("info.txt")));
        Assert.Equal("1¿ana@correo.example,luis@correo.example¿600100200¿40.4¿-3.7¿wifi-casa¿ana|", File.ReadAllText(Servicio("info.txt")));
        Assert.Equal(0, D.contarInfo);
    }
}
