// Stand-in for Unity's WWW and WWWForm (not Unity's code): real HTTP through HttpClient; isDone turns true at the
// start of the first frame after the answer has arrived, as the engine sees it.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly MultipartFormDataContent contenido = new MultipartFormDataContent();
        public void AddField(string fieldName, string value) => contenido.Add(new StringContent(value ?? "", Encoding.UTF8), fieldName);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat") => contenido.Add(new ByteArrayContent(contents), fieldName, fileName);
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient cliente = new HttpClient();
        readonly Task tarea;
        byte[] datos = new byte[0];
        string fallo;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            tarea = Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = form == null ? await cliente.GetAsync(url) : await cliente.PostAsync(url, form.contenido);
                    datos = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) fallo = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { fallo = e.Message; }
            });
            Motor.descargas.Add(this);
        }

        internal void Comprobar()
        {
            if (!tarea.IsCompleted) return;
            isDone = true;
            Motor.descargas.Remove(this);
        }

        public bool isDone { get; private set; }
        public string text => isDone ? Encoding.UTF8.GetString(datos) : "";
        public byte[] bytes => isDone ? datos : new byte[0];
        public string error => fallo;
        public float uploadProgress => isDone ? 1 : 0;
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        public void Dispose() { }
    }
}
