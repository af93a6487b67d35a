using UnityEngine;
using UnityEngine.UI;
using Xunit;

//Los proyectos del dispositivo: lista, abrir, navegar, puntos calientes, borrar y buscar
public class PruebasOffline : Prueba
{
    public PruebasOffline()
    {
        Datos.Casa(Proyectos);
        Iniciar();
    }

    [Fact]
    public void ListaOfflineMuestraCadaProyectoConCarpetaConSuIconoYSuLogoAjustado()
    {
        Directory.CreateDirectory(Path.Combine(Proyectos, "Casa Grande"));
        File.WriteAllText(Path.Combine(Proyectos, "Proyectos.txt"), "Casa Grande,Casa,Oficina,Fantasma");
        Ordenes("llamar VisualizarProyectosOffline");

        Assert.Equal(new[] { "BPCasa Grande", "BPCasa", "BPOficina" }, Hijos("PanelProyectosOnline"));
        Assert.Equal(256, Objeto("BPCasa/Boton").GetComponent<Image>().sprite.rect.width);
        RectTransform logo = (RectTransform)Objeto("BPCasa/Logo").transform;
        Assert.Equal((130f, 50f), (logo.sizeDelta.x, logo.sizeDelta.y));
        Assert.False(D.scrolls.activeSelf);
    }

    [Fact]
    public void ConMasDeSeisProyectosAparecenLaBarraYElScroll()
    {
        string[] nombres = Enumerable.Range(1, 10).Select(i => "P" + i).ToArray();
        foreach (string n in nombres) Directory.CreateDirectory(Path.Combine(Proyectos, n));
        File.WriteAllText(Path.Combine(Proyectos, "Proyectos.txt"), string.Join(",", nombres));
        Ordenes("llamar VisualizarProyectosOffline", "fotogramas 1");
        Assert.True(D.scrolls.activeSelf);

        //Arrastrar un toque hacia abajo mueve la barra con la velocidad elegida
        Ordenes("toque Stationary 100 300", "toque Moved 100 200");
        Assert.Equal(0.02f, D.scrolls.GetComponent<Scrollbar>().value, 3);
        D.PanelMenu.SetActive(true);
        Ordenes("escribir InputVelo 0.25", "llamar CambiarVel", "toque Moved 100 100");
        Assert.Equal(0.27f, D.scrolls.GetComponent<Scrollbar>().value, 3);
        Ordenes("llamar scroll");
        Assert.Equal(0.27f * 470, D.PanelProyectosOnline.GetComponent<RectTransform>().anchoredPosition.y, 3);
    }

    [Fact]
    public void AbrirOfflineCargaEscenasMenuCieloPuntosYLogo()
    {
        AbrirOffline("Casa");
        Ordenes("fotogramas 25");

        Assert.Equal("Proyecto Cargado", Texto("TextoDescarga"));
        Assert.Equal(new[] { "P1", "P2" }, Hijos("Salon"));
        Assert.Null(GameObject.Find("Cocina"));
        Assert.Equal(new Vector3(0, 10, 50), Objeto("Salon/P2").transform.position);
        Assert.Equal(Pixel(Path.Combine(Proyectos, "Casa", "Salon", "4.jpg")), Cielo());
        Assert.True(D.Logo.activeSelf);
        Assert.Equal(260, D.Logo.GetComponent<Image>().sprite.rect.width);
        Ordenes("llamar VerPanelEsenas");
        Assert.Equal(Pixel(Path.Combine(Proyectos, "Casa", "Cocina", "0.jpg")), Objeto("BMCocina").GetComponent<Image>().sprite.texture.Pixel());
    }

    [Fact]
    public void ExportarEscenaEscribeParametrosComoLosLeeCargarEntorno()
    {
        string archivo = Path.Combine(Proyectos, "Casa", "Parametros.txt");
        string original = File.ReadAllText(archivo);
        AbrirOffline("Casa");
        D.ExportarEscena();
        Assert.Equal(original, File.ReadAllText(archivo));
    }

    [Fact]
    public void NavegarEntreEscenasCambiaCieloYCamara()
    {
        AbrirOffline("Casa");
        Ordenes("llamar SiguienteEscenas");
        Assert.NotNull(GameObject.Find("Cocina"));
        Assert.Null(GameObject.Find("Salon"));
        Assert.Equal(Pixel(Path.Combine(Proyectos, "Casa", "Cocina", "4.jpg")), Cielo());
        Assert.Equal(90, Camera.main.transform.localEulerAngles.y);

        Ordenes("llamar SiguienteEscenas");
        Assert.NotNull(GameObject.Find("Cocina"));
        Ordenes("llamar AnteriorEscenas");
        Assert.NotNull(GameObject.Find("Salon"));
        Assert.Equal(0, Camera.main.transform.localEulerAngles.y);

        Ordenes("llamar VerPanelEsenas", "clic BMCocina");
        Assert.NotNull(GameObject.Find("Cocina"));
        Ordenes("llamar EscenaInicial");
        Assert.Equal(Pixel(Path.Combine(Proyectos, "Casa", "Salon", "4.jpg")), Cielo());
    }

    [Fact]
    public void TocarUnPuntoMuestraSuEtiquetaYSuAccionCambiaDeEscena()
    {
        AbrirOffline("Casa");
        Ordenes("tocar 640 360");
        Text titulo = D.ObjetoTitulo.GetComponentInChildren<Text>();
        Assert.Equal(("Título P1", "Comic", 20), (titulo.text, titulo.font.name, titulo.fontSize));
        Assert.Equal(new Color(0, 1, 0), titulo.color);
        Assert.Equal(new Vector3(1, 2, 3), D.ObjetoTitulo.transform.position);
        Assert.Equal("Descripción P1", D.ObjetoDescripcion.GetComponentInChildren<Text>().text);
        Assert.Equal("Times", D.ObjetoDescripcion.GetComponentInChildren<Text>().font.name);
        Assert.True(D.ObjetoAccion.activeSelf);

        Ordenes("clic ObjetoAccion");
        Assert.NotNull(GameObject.Find("Cocina"));
        Assert.False(D.ObjetoTitulo.activeSelf);
    }

    [Fact]
    public void AccionesDeLosPuntos()
    {
        AbrirOffline("Casa");

        //Link: el botón abre la dirección
        Ordenes("tocar 640 485", "clic ObjetoAccion");
        Assert.Contains("OpenURL: https://enlace.example/plano", Salida());

        //Un toque fuera de los puntos oculta la etiqueta
        Ordenes("tocar 100 100");
        Assert.False(D.ObjetoTitulo.activeSelf || D.ObjetoDescripcion.activeSelf || D.ObjetoAccion.activeSelf);

        //Información: sin botón de acción
        Ordenes("llamar SiguienteEscenas", "tocar 640 360");
        Assert.Equal("Título P3", D.ObjetoTitulo.GetComponentInChildren<Text>().text);
        Assert.False(D.ObjetoAccion.activeSelf);

        //Ir a otra habitacion sin etiquetas visibles: cambia al tocar
        Ordenes("tocar 640 485");
        Assert.NotNull(GameObject.Find("Salon"));
    }

    [Fact]
    public void DentroDeLaEtiquetaUnToqueNoLaOculta()
    {
        AbrirOffline("Casa");
        Ordenes("tocar 640 360", "llamar EntrarEtiqueta", "tocar 100 100");
        Assert.True(D.ObjetoTitulo.activeSelf);
        Ordenes("llamar SalidaEtiqueta", "tocar 100 100");
        Assert.False(D.ObjetoTitulo.activeSelf);
    }

    [Fact]
    public void BorrarPreguntaYEliminarQuitaCarpetaListaYBoton()
    {
        Ordenes("llamar VisualizarProyectosOffline", "clic BPCasa/Borrar");
        Assert.Equal("¿Deseas eliminar el proyecto  Casa ?", Texto("TextoBorrado"));
        Ordenes("llamar CancelarBorrar");
        Assert.False(D.PanelBorrarProyecto.activeSelf);
        Assert.True(Directory.Exists(Path.Combine(Proyectos, "Casa")));

        Ordenes("clic BPCasa/Borrar", "llamar EliminarOffline", "fotogramas 1");
        Assert.False(Directory.Exists(Path.Combine(Proyectos, "Casa")));
        Assert.DoesNotContain("Casa", File.ReadAllText(Path.Combine(Proyectos, "Proyectos.txt")).Split(','));
        Assert.Equal(new[] { "BPOficina" }, Hijos("PanelProyectosOnline"));
        Assert.Equal("Proyecto  Casa  borrado", Texto("TextoDescarga"));
    }

    [Fact]
    public void BuscarOfflinePorNombreOMetatagsSinAcentosNiMayusculas()
    {
        Ordenes("llamar VisualizarProyectosOffline", "llamar VerBuscador", "escribir InputBuscador alamo", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Equal(new[] { "BPCasa" }, Hijos("PanelProyectosOnline"));
        Ordenes("escribir InputBuscador OFI", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Equal(new[] { "BPOficina" }, Hijos("PanelProyectosOnline"));
        Ordenes("escribir InputBuscador", "llamar BuscarProyecto", "fotogramas 1");
        Assert.Equal(new[] { "BPCasa", "BPOficina" }, Hijos("PanelProyectosOnline"));
        Ordenes("llamar VerBuscador");
        Assert.False(D.Buscador.activeSelf);
    }

    [Fact]
    public void VolverAlMenuLimpiaElProyectoYOtroSeAbreConSusMiniaturas()
    {
        AbrirOffline("Casa");
        Ordenes("fotogramas 25", "llamar volvermenu", "fotogramas 1");
        Assert.Contains("Banner mostrado", Salida());
        Assert.True(D.PanelExpImp.activeSelf);
        Assert.False(D.PanelMenu.activeSelf);
        Assert.Null(GameObject.Find("Salon"));
        Assert.Empty(Camera.main.GetComponent<NavegacionProyectos>().Escenas);

        AbrirOffline("Oficina");
        Ordenes("fotogramas 35", "llamar VerPanelEsenas");
        Assert.Equal(new[] { "BMEntrada", "BMPasillo", "BMDespacho" }, Hijos("PanelMenuEscenas"));
        Assert.All(Hijos("PanelMenuEscenas"), b => Assert.NotNull(Objeto("PanelMenuEscenas/" + b).GetComponent<Image>().sprite));
    }
}
