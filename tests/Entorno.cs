using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Cada prueba: una carpeta de proyectos nueva, el servicio sustituto si lo pide, y el anfitrión del ejemplo
public abstract class Prueba : IDisposable
{
    protected readonly string Carpeta = Directory.CreateTempSubdirectory("reproductor").FullName;
    protected string Proyectos => Path.Combine(Carpeta, "proyectos");
    protected string CarpetaServicio => Path.Combine(Carpeta, "servicio");
    protected Anfitrion A;
    protected DescomponerImagen D => A.Reproductor;
    readonly StringWriter salida = new StringWriter();
    readonly TextWriter consola = Console.Out, errores = Console.Error;
    readonly CultureInfo cultura = CultureInfo.CurrentCulture;
    WebApplication servicio;

    protected Prueba()
    {
        Application.persistentDataPath = Path.Combine(Proyectos, "datos", "reproductor");
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(CarpetaServicio);
        Console.SetOut(salida);
        Console.SetError(salida);
    }

    //El servicio sustituto escucha en un puerto libre; sin arrancarlo, nadie escucha en él
    protected readonly string Direccion = "http://127.0.0.1:" + PuertoLibre() + "/";
    protected void ArrancarServicio()
    {
        servicio = Servicio.Iniciar(new Uri(Direccion).Port, CarpetaServicio);
        new HttpClient().GetStringAsync(Direccion + "usuarios").Wait();
    }
    protected void Iniciar() => A = new Anfitrion(Direccion);

    static int PuertoLibre()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return puerto;
    }

    protected void Ordenes(params string[] ordenes)
    {
        foreach (string orden in ordenes) A.Ejecutar(orden);
    }

    //Deja pasar fotogramas hasta que se cumple la condición (las descargas tardan lo que tardan)
    protected void Hasta(Func<bool> condicion)
    {
        for (int i = 0; i < 200 && !condicion(); i++) A.Fotogramas(1);
        Assert.True(condicion());
    }

    protected void AbrirOffline(string proyecto) => Ordenes("llamar VisualizarProyectosOffline", "fotogramas 1", "clic BP" + proyecto + "/Boton", "fotogramas 32");

    //Lo escrito en la consola desde la última vez
    protected string Salida()
    {
        string texto = salida.ToString();
        salida.GetStringBuilder().Clear();
        return texto;
    }

    protected static GameObject Objeto(string ruta) => Anfitrion.Buscar(ruta);
    protected static string Texto(string ruta) => Objeto(ruta).GetComponentInChildren<Text>().text;
    protected static string[] Hijos(string ruta) => Objeto(ruta).transform.Cast<Transform>().Select(t => t.name).ToArray();
    protected static string Cielo() => ((Texture2D)RenderSettings.skybox.GetTexture("_FrontTex")).Pixel();

    //El color de una imagen guardada, leída como la lee el reproductor
    protected static string Pixel(string archivo)
    {
        Texture2D t = new Texture2D(2, 2);
        t.LoadImage(File.ReadAllBytes(archivo));
        return t.Pixel();
    }

    public void Dispose()
    {
        Console.SetOut(consola);
        Console.SetError(errores);
        CultureInfo.CurrentCulture = cultura;
        servicio?.StopAsync().Wait();
        Directory.Delete(Carpeta, true);
    }
}

//Datos que hacen las pruebas: imágenes pequeñas de verdad, proyectos en la carpeta y tablas del servicio
public static class Datos
{
    public static byte[] Jpg(byte rojo, byte verde, int lado = 16)
    {
        byte[] px = new byte[lado * lado * 4];
        for (int i = 0; i < px.Length; i += 4) { px[i] = rojo; px[i + 1] = verde; px[i + 3] = 255; }
        MemoryStream m = new MemoryStream();
        new ImageWriter().WriteJpg(px, lado, lado, ColorComponents.RedGreenBlueAlpha, m, 95);
        return m.ToArray();
    }

    public static byte[] Png(int ancho, int alto)
    {
        MemoryStream m = new MemoryStream();
        new ImageWriter().WritePng(new byte[ancho * alto * 4], ancho, alto, ColorComponents.RedGreenBlueAlpha, m);
        return m.ToArray();
    }

    //Un punto caliente de Parametros.txt: sus 27 campos
    public static string Punto(int id, string nombre, string escena, string posicion, string accion, string ruta, int visible = 1) =>
        string.Join("¿", id, nombre, "1,0,0,1", posicion, escena, accion, ruta, "Título " + nombre, "Descripción " + nombre,
            1, 2, 3, visible, "Comic", 20, 0, 1, 0, 4, 5, 6, visible, "Times", 16, 0, 0, 1);

    public static void Escena(string carpeta, byte rojo)
    {
        Directory.CreateDirectory(carpeta);
        for (int n = 0; n < 6; n++) File.WriteAllBytes(Path.Combine(carpeta, n + ".jpg"), Jpg(rojo, (byte)(n * 40)));
    }

    public static void Proyecto(string carpeta, string nombre, string metatags, params (string escena, string rotacion, string[] puntos)[] escenas)
    {
        string dir = Path.Combine(carpeta, nombre);
        for (int e = 0; e < escenas.Length; e++) Escena(Path.Combine(dir, escenas[e].escena), (byte)(50 + 50 * e));
        File.WriteAllBytes(Path.Combine(dir, "Icono.jpg"), Jpg(0, 200, 256));
        File.WriteAllBytes(Path.Combine(dir, "Logo.png"), Png(260, 100));
        File.WriteAllText(Path.Combine(dir, "Parametros.txt"), "3|2|" + metatags + "·" +
            string.Join("$", escenas.Select(e => e.escena + ";" + e.rotacion + string.Concat(e.puntos.Select(p => "|" + p)))));
    }

    //Casa: dos escenas con dos puntos cada una (al frente y un poco más arriba); Oficina: tres escenas sin puntos
    public static void Casa(string carpeta)
    {
        Proyecto(carpeta, "Casa", "Playa Álamo",
            ("Salon", "0,0,0", new[] { Punto(1, "P1", "Salon", "0,0,50", "Cambiar entorno", "Cocina"), Punto(2, "P2", "Salon", "0,10,50", "Link", "https://enlace.example/plano") }),
            ("Cocina", "0,90,0", new[] { Punto(3, "P3", "Cocina", "50,0,0", "Información", ""), Punto(4, "P4", "Cocina", "50,10,0", "Ir a otra habitacion", "Salon", 0) }));
        Proyecto(carpeta, "Oficina", "trabajo", ("Entrada", "0,0,0", new string[0]), ("Pasillo", "0,0,0", new string[0]), ("Despacho", "0,0,0", new string[0]));
        File.WriteAllText(Path.Combine(carpeta, "Proyectos.txt"), "Casa,Oficina");
    }

    //Un punto caliente de la tabla del servicio: sus 32 columnas
    public static string PuntoOnline(int id, string nombre, int escena, string posicion, string accion, string ruta) =>
        string.Join("¿", id, nombre, 0, 1, 0, 1, posicion.Replace(',', '¿'), accion, ruta, "Título " + nombre, "Descripción " + nombre, escena,
            1, 2, 3, 1, "Comic", 20, 1, 0, 0, 1, "Times", 16, 0, 0, 1, 4, 5, 6);

    //Museo (aprobado, dos escenas, tres puntos) y Taller (sin aprobar) en el servicio
    public static void Servicio(string carpeta, string archivo = "")
    {
        File.WriteAllText(Path.Combine(carpeta, "proyectos.txt"), "1¿Museo¿1¿1¿1¿ana¿clave¿C1¿4¿1¿Pintura Óleo|2¿Taller¿1¿0¿1¿luis¿otra¿C2¿5¿2¿motores|");
        File.WriteAllText(Path.Combine(carpeta, "escenas.txt"), "1¿Sala¿1¿0,0,0|2¿Patio¿1¿0,90,0|3¿Nave¿2¿0,0,0|");
        File.WriteAllText(Path.Combine(carpeta, "puntos.txt"), PuntoOnline(1, "M1", 1, "0,0,50", "Ir a otra habitacion", "Patio") + "|" +
            PuntoOnline(2, "M2", 1, "0,10,50", "Abrir Archivo", archivo) + "|" + PuntoOnline(3, "M3", 2, "50,0.5,0", "Información", "") + "|");
        Escena(Path.Combine(carpeta, "1", "Sala"), 30);
        Escena(Path.Combine(carpeta, "1", "Patio"), 60);
        Escena(Path.Combine(carpeta, "2", "Nave"), 90);
        foreach (string id in new[] { "1", "2" })
        {
            File.WriteAllBytes(Path.Combine(carpeta, id, "Icono.jpg"), Jpg(0, (byte)(100 * int.Parse(id)), 256));
            File.WriteAllBytes(Path.Combine(carpeta, id, "Logo.png"), Png(260, 100));
        }
    }
}
