// Stand-in for the Unity engine (not Unity's code): values, input, time, textures, materials, camera rays and sphere
// colliders, with only the members that the player and its host call. Written from the player's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static float Punto(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class RectOffset { public int left, right, top, bottom; }

    public enum KeyCode { Tab }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TextureFormat { RGB24, RGBA32 }
    public enum TextureWrapMode { Repeat, Clamp }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Lo que el anfitrión pone en cada fotograma: toques, Fire1, la posición del ratón y las teclas
    public static class Input
    {
        public static List<Touch> Toques = new List<Touch>();
        public static bool Fire1, Fire1Pulsado;
        public static List<KeyCode> Teclas = new List<KeyCode>();
        public static Vector3 mousePosition;

        public static int touchCount => Toques.Count;
        public static Touch GetTouch(int index) => Toques[index];
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && Fire1;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && Fire1Pulsado;
        public static bool GetKeyDown(KeyCode key) => Teclas.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime = 0.05f;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        public static string persistentDataPath = "";
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public class Font : Object { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        internal byte[] pixeles;
        public TextureWrapMode wrapMode;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Descodifica de verdad; lo que no es imagen deja la textura de 8×8 que da Unity
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult imagen = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = imagen.Width; height = imagen.Height; pixeles = imagen.Data;
                return true;
            }
            catch (Exception)
            {
                width = 8; height = 8; pixeles = null;
                return false;
            }
        }

        public byte[] EncodeToJPG()
        {
            using MemoryStream salida = new MemoryStream();
            new ImageWriter().WriteJpg(pixeles ?? new byte[width * height * 4], width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, salida, 75);
            return salida.ToArray();
        }

        // El primer píxel en hexadecimal, para que el anfitrión distinga imágenes
        public string Pixel() => pixeles == null ? "vacía" : $"#{pixeles[0]:x2}{pixeles[1]:x2}{pixeles[2]:x2}";
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
        internal Dictionary<string, Texture> texturas = new Dictionary<string, Texture>();
        public Texture mainTexture;
        public Color color = Color.white;

        public Material(string nombre) { name = nombre; }
        public Material(Material source) { name = source.name; texturas = new Dictionary<string, Texture>(source.texturas); mainTexture = source.mainTexture; color = source.color; }
        public void SetTexture(string name, Texture value) => texturas[name] = value;
        public Texture GetTexture(string name) => texturas.TryGetValue(name, out Texture t) ? t : null;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
        internal override Component Clonar()
        {
            MeshRenderer copia = (MeshRenderer)base.Clonar();
            copia.materials = materials.Select(m => new Material(m)).ToArray();
            return copia;
        }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Canvas : Behaviour { }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Motor.Activos().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 d = new Vector3((2 * pos.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * t, 1);
            d = Transform.Rotar(transform.localEulerAngles, d);
            return new Ray { origin = transform.position, direction = d * (1 / (float)Math.Sqrt(Vector3.Punto(d, d))) };
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = RaycastAll(ray, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            List<RaycastHit> golpes = new List<RaycastHit>();
            foreach (SphereCollider esfera in Motor.Activos().Select(g => g.GetComponent<SphereCollider>()).Where(c => c != null))
            {
                Vector3 s = esfera.transform.localScale;
                float r = esfera.radius * Math.Max(s.x, Math.Max(s.y, s.z));
                Vector3 oc = ray.origin - esfera.transform.position;
                float b = Vector3.Punto(oc, ray.direction), disc = b * b - (Vector3.Punto(oc, oc) - r * r);
                if (disc < 0) continue;
                float dist = -b - (float)Math.Sqrt(disc);
                if (dist < 0) dist = -b + (float)Math.Sqrt(disc);
                if (dist >= 0 && dist <= maxDistance)
                    golpes.Add(new RaycastHit { collider = esfera, distance = dist, point = ray.origin + ray.direction * dist });
            }
            return golpes.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() => Motor.Raices.ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}
