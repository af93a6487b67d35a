// Stand-in for the Unity engine (not Unity's code): the scene's objects, their components and the frame loop,
// with only the members that the player and its host call. Written from the player's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string nombre = "";
        internal bool destruido;
        public virtual string name { get => nombre; set => nombre = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destruido;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destruido, bn = b is null || b.destruido;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => original.Copiar(null);

        // Destroy surte efecto al final del fotograma, DestroyImmediate en el acto
        public static void Destroy(Object o) { if (o is GameObject g) Motor.porDestruir.Add(g); else DestroyImmediate(o); }
        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject g) { g.transform.SetParent(null); Motor.Raices.Remove(g); g.Marcar(); }
            else if (o != null) o.destruido = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        bool activo = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Agregar(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) Agregar((Component)Activator.CreateInstance(t));
            Motor.Raices.Add(this);
        }

        public Transform transform => (Transform)componentes[0];
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activo = value;

        public T AddComponent<T>() where T : Component, new() => (T)Agregar(new T());
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            T propio = GetComponent<T>();
            if (propio != null) return propio;
            foreach (Transform hijo in transform.hijos)
                if (hijo.gameObject.activeSelf && hijo.gameObject.GetComponentInChildren<T>() is T t) return t;
            return default;
        }

        // Solo encuentra objetos activos en la jerarquía
        public static GameObject Find(string name) => Motor.Activos().FirstOrDefault(g => g.name == name);

        Component Agregar(Component c)
        {
            c.gameObject = this;
            componentes.Add(c);
            if (c is MonoBehaviour)
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType)); // como la serialización de Unity
            return c;
        }

        internal GameObject Copiar(Transform padre)
        {
            GameObject copia = new GameObject(name) { activo = activo };
            copia.componentes.Clear();
            foreach (Component c in componentes) copia.Agregar(c.Clonar());
            copia.transform.padre = null;
            copia.transform.SetParent(padre);
            foreach (Transform hijo in transform.hijos) hijo.gameObject.Copiar(copia.transform);
            return copia;
        }

        internal void Marcar()
        {
            destruido = true;
            foreach (Transform hijo in transform.hijos) hijo.gameObject.Marcar();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal virtual Component Clonar() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform padre;
        internal List<Transform> hijos = new List<Transform>();
        public Vector3 position;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => padre; set => SetParent(value); }
        public void SetParent(Transform p)
        {
            if (padre != null) padre.hijos.Remove(this); else Motor.Raices.Remove(gameObject);
            padre = p;
            if (p != null) p.hijos.Add(this); else Motor.Raices.Add(gameObject);
        }
        public IEnumerator GetEnumerator() => hijos.ToList().GetEnumerator();

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float horizontal = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            localEulerAngles = new Vector3(Grados(Math.Atan2(-d.y, horizontal)), Grados(Math.Atan2(d.x, d.z)), 0);
        }
        public void Translate(Vector3 translation) => position = position + Rotar(localEulerAngles, translation);

        static float Grados(double rad) => (float)((rad * 180 / Math.PI + 360) % 360);

        // Unity gira primero en z, luego en x y por último en y
        internal static Vector3 Rotar(Vector3 angulos, Vector3 v)
        {
            double x = angulos.x * Math.PI / 180, y = angulos.y * Math.PI / 180, z = angulos.z * Math.PI / 180;
            double a = v.x * Math.Cos(z) - v.y * Math.Sin(z), b = v.x * Math.Sin(z) + v.y * Math.Cos(z), c = v.z;
            double b2 = b * Math.Cos(x) - c * Math.Sin(x), c2 = b * Math.Sin(x) + c * Math.Cos(x);
            return new Vector3((float)(a * Math.Cos(y) + c2 * Math.Sin(y)), (float)b2, (float)(-a * Math.Sin(y) + c2 * Math.Cos(y)));
        }

        internal override Component Clonar()
        {
            Transform t = (Transform)base.Clonar();
            t.hijos = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public class Coroutine
    {
        internal IEnumerator rutina;
        internal object espera;
        internal int fotograma;
        internal bool terminada;

        internal bool Lista() => espera is WWW w ? w.isDone : espera is Coroutine c ? c.terminada : Time.frameCount > fotograma;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { rutina = routine };
            Motor.Avanzar(c);
            if (!c.terminada) Motor.rutinas.Add(c);
            return c;
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    // El bucle de fotogramas que Unity ejecuta: lo llama el anfitrión
    public static class Motor
    {
        public static readonly List<GameObject> Raices = new List<GameObject>();
        internal static readonly List<GameObject> porDestruir = new List<GameObject>();
        internal static readonly List<Coroutine> rutinas = new List<Coroutine>();
        internal static readonly List<WWW> descargas = new List<WWW>();

        public static IEnumerable<GameObject> Activos()
        {
            foreach (GameObject raiz in Raices.ToList())
                foreach (GameObject g in Recorrer(raiz)) yield return g;
        }
        static IEnumerable<GameObject> Recorrer(GameObject g)
        {
            if (!g.activeSelf) yield break;
            yield return g;
            foreach (Transform hijo in g.transform) foreach (GameObject h in Recorrer(hijo.gameObject)) yield return h;
        }

        public static void Fotograma()
        {
            Time.frameCount++;
            foreach (WWW w in descargas.ToList()) w.Comprobar();
            List<MonoBehaviour> activos = Activos().SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
            foreach (MonoBehaviour m in activos.Where(m => !m.iniciado))
            {
                m.iniciado = true;
                Llamar(m, "Start");
            }
            foreach (MonoBehaviour m in activos) Llamar(m, "Update");
            foreach (Coroutine c in rutinas.ToList())
                if (c.Lista()) Avanzar(c);
            foreach (GameObject g in porDestruir.ToList()) Object.DestroyImmediate(g);
            porDestruir.Clear();
        }

        public static void Reiniciar()
        {
            Raices.Clear(); porDestruir.Clear(); rutinas.Clear(); descargas.Clear();
            RenderSettings.skybox = null;
            Time.frameCount = 0;
        }

        static void Llamar(MonoBehaviour m, string metodo)
        {
            MethodInfo mi = m.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { mi?.Invoke(m, null); }
            catch (TargetInvocationException e) { Imprimir(e.InnerException); }
        }

        internal static void Avanzar(Coroutine c)
        {
            try
            {
                if (c.rutina.MoveNext())
                {
                    c.espera = c.rutina.Current;
                    c.fotograma = Time.frameCount;
                    return;
                }
            }
            catch (Exception e) { Imprimir(e); }
            c.terminada = true;
            rutinas.Remove(c);
        }

        // Como Unity: la excepción se muestra y el programa sigue
        public static void Imprimir(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault());
    }
}
