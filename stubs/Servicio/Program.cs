// ---------------------------------------------------------------------------
// SUSTITUTO (stand-in) del servicio web de la empresa.
// El servicio real no se puede conseguir: este programa está escrito a partir
// de las llamadas que hace el reproductor (rutaServicio + ruta) y solo hace eso.
// Escucha solo en http://127.0.0.1:<puerto>/ y guarda todo en <carpeta>:
//   - cada tabla en <carpeta>/<tabla>.txt, con el texto del protocolo: los
//     campos de cada fila unidos por '¿' y cada fila seguida de '|';
//   - las imágenes en <carpeta>/<idProyecto>/Icono.jpg, Logo.png y
//     <carpeta>/<idProyecto>/<escena>/<n>.jpg.
// Uso:  dotnet run --project stubs/Servicio -- <puerto> <carpeta de datos>
// ---------------------------------------------------------------------------
using System.Text;

public static class Servicio
{
    // Un solo cerrojo: las peticiones que tocan la carpeta van de una en una.
    static readonly object cerrojo = new object();
    static readonly UTF8Encoding utf8 = new UTF8Encoding(false);
    static readonly string[] tablasLectura = { "usuarios", "proyectos", "escenas", "puntos" };
    static readonly string[] tablasGuardar = { "proyectos", "escenas", "puntos", "info" };
    static readonly string[] tablasEliminar = { "puntos", "escenas", "proyectos" };

    public static void Main(string[] args)
    {
        if (args.Length < 2 || !int.TryParse(args[0], out int puerto))
        {
            Console.Error.WriteLine("Uso: dotnet run --project stubs/Servicio -- <puerto> <carpeta de datos>");
            Environment.Exit(2);
            return;
        }
        WebApplication app = Iniciar(puerto, args[1]);
        Console.WriteLine("Servicio sustituto en http://127.0.0.1:" + puerto + "/ (datos en " + Path.GetFullPath(args[1]) + ")");
        app.WaitForShutdown();
    }

    // Construye el servicio, traza las rutas y lo arranca sin bloquear.
    public static WebApplication Iniciar(int puerto, string carpeta)
    {
        carpeta = Path.GetFullPath(carpeta);
        Directory.CreateDirectory(carpeta);
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls("http://127.0.0.1:" + puerto + "/");
        WebApplication app = builder.Build();

        // Una tabla entera, como texto.
        app.MapGet("/{tabla}", (string tabla) =>
        {
            if (!tablasLectura.Contains(tabla)) return Results.NotFound();
            lock (cerrojo) return Results.Text(LeerTabla(carpeta, tabla), "text/plain; charset=utf-8");
        });

        // Las imágenes de un proyecto y de sus escenas.
        app.MapGet("/{idProyecto}/Icono.jpg", (string idProyecto) =>
            Archivo(carpeta, "image/jpeg", idProyecto, "Icono.jpg"));
        app.MapGet("/{idProyecto}/Logo.png", (string idProyecto) =>
            Archivo(carpeta, "image/png", idProyecto, "Logo.png"));
        app.MapGet("/{idProyecto}/{escena}/{n}.jpg", (string idProyecto, string escena, string n) =>
            Archivo(carpeta, "image/jpeg", idProyecto, escena, n + ".jpg"));

        // Añade una fila (campo "fila" sin el id); el servicio le da el id y lo contesta.
        app.MapPost("/guardar/{tabla}", async (string tabla, HttpRequest request) =>
        {
            if (!tablasGuardar.Contains(tabla)) return Results.NotFound();
            IFormCollection form = await LeerFormulario(request);
            string fila = form["fila"].ToString();
            // Las seis imágenes de una escena llegan como campos binarios "0"…"5".
            var imagenes = new Dictionary<int, byte[]>();
            for (int n = 0; n < 6 && tabla == "escenas"; n++)
            {
                IFormFile archivo = form.Files.GetFile(n.ToString());
                if (archivo == null) continue;
                using var memoria = new MemoryStream();
                await archivo.CopyToAsync(memoria);
                imagenes[n] = memoria.ToArray();
            }
            lock (cerrojo)
            {
                List<string[]> filas = LeerFilas(carpeta, tabla);
                long id = filas.Count > 0 && long.TryParse(filas[^1][0], out long ultimo) ? ultimo + 1 : 1;
                File.AppendAllText(RutaTabla(carpeta, tabla), id + "¿" + fila + "|", utf8);
                string[] campos = fila.Split('¿');
                if (imagenes.Count > 0 && campos.Length > 1 && Valido(campos[0]) && Valido(campos[1]))
                {
                    // campos[0] = nombre de la escena, campos[1] = id de su proyecto
                    string destino = Path.Combine(carpeta, campos[1], campos[0]);
                    Directory.CreateDirectory(destino);
                    foreach (var imagen in imagenes)
                        File.WriteAllBytes(Path.Combine(destino, imagen.Key + ".jpg"), imagen.Value);
                }
                return Results.Text(id.ToString());
            }
        });

        // Borra los puntos, las escenas o las filas del proyecto llamado "proyecto".
        app.MapPost("/eliminar/{tabla}", async (string tabla, HttpRequest request) =>
        {
            if (!tablasEliminar.Contains(tabla)) return Results.NotFound();
            IFormCollection form = await LeerFormulario(request);
            string proyecto = form["proyecto"].ToString();
            lock (cerrojo)
            {
                var idsProyecto = LeerFilas(carpeta, "proyectos")
                    .Where(f => Columna(f, 1) == proyecto).Select(f => f[0]).ToHashSet();
                List<string[]> filas = LeerFilas(carpeta, tabla);
                int quitadas;
                if (tabla == "proyectos")
                    quitadas = filas.RemoveAll(f => Columna(f, 1) == proyecto);
                else if (tabla == "escenas")
                    quitadas = filas.RemoveAll(f => idsProyecto.Contains(Columna(f, 2)));
                else
                {
                    var idsEscena = LeerFilas(carpeta, "escenas")
                        .Where(f => idsProyecto.Contains(Columna(f, 2))).Select(f => f[0]).ToHashSet();
                    quitadas = filas.RemoveAll(f => idsEscena.Contains(Columna(f, 13)));
                }
                if (quitadas > 0)
                    File.WriteAllText(RutaTabla(carpeta, tabla),
                        string.Concat(filas.Select(f => string.Join("¿", f) + "|")), utf8);
            }
            return Results.Text("1");
        });

        // Cualquier otra cosa (también otro método en una ruta conocida): 404.
        app.MapFallback("{*ruta}", () => Results.NotFound());

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static string RutaTabla(string carpeta, string tabla) => Path.Combine(carpeta, tabla + ".txt");

    // El texto de una tabla; si no hay archivo, la tabla está vacía.
    static string LeerTabla(string carpeta, string tabla)
    {
        string ruta = RutaTabla(carpeta, tabla);
        return File.Exists(ruta) ? File.ReadAllText(ruta, utf8) : "";
    }

    // Las filas: se parte en '|', se quitan las vacías y cada una se parte en '¿'.
    static List<string[]> LeerFilas(string carpeta, string tabla) =>
        LeerTabla(carpeta, tabla).Split('|', StringSplitOptions.RemoveEmptyEntries)
            .Select(fila => fila.Split('¿')).ToList();

    static string Columna(string[] fila, int i) => i < fila.Length ? fila[i] : null;

    // Un trozo de ruta válido: ni vacío, ni "..", ni con separadores.
    static bool Valido(string trozo) =>
        !string.IsNullOrEmpty(trozo) && trozo != "." && trozo != ".." && !trozo.Contains('/') && !trozo.Contains('\\');

    static IResult Archivo(string carpeta, string tipo, params string[] trozos)
    {
        if (!trozos.All(Valido)) return Results.NotFound();
        string ruta = Path.Combine(carpeta, Path.Combine(trozos));
        lock (cerrojo)
            return File.Exists(ruta) ? Results.Bytes(File.ReadAllBytes(ruta), tipo) : Results.NotFound();
    }

    static async Task<IFormCollection> LeerFormulario(HttpRequest request) =>
        request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
}
