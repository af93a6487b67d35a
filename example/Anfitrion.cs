using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

//Convierte las órdenes escritas en lo que haría el usuario: pulsar, escribir, tocar, dejar pasar fotogramas
public class Anfitrion {

	public readonly DescomponerImagen Reproductor;

	public Anfitrion(string servicio){
		Reproductor = Escena.Construir (servicio);
		Fotogramas (1);
	}

	//Cada fotograma espera su paso de tiempo, así terminan las descargas
	public void Fotogramas(int cantidad){
		for (int i = 0; i < cantidad; i++) {
			Motor.Fotograma ();
			Thread.Sleep ((int)(Time.deltaTime * 1000));
		}
	}

	public void Ejecutar(string linea){
		string[] partes = linea.Trim ().Split (' ', 2);
		string resto = partes.Length > 1 ? partes [1] : string.Empty;
		string[] args = resto.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (partes [0]) {
		case "":
			break;
		case "llamar":
			Llamar (args);
			break;
		case "clic":
			Button boton = Buscar (resto)?.GetComponent<Button> ();
			if (boton != null && boton.interactable) {
				boton.onClick.Invoke ();
			} else {
				Console.WriteLine ("No se puede pulsar: " + resto);
			}
			break;
		case "escribir":
			InputField campo = Buscar (args [0])?.GetComponent<InputField> ();
			campo.text = resto.Length > args [0].Length ? resto.Substring (args [0].Length + 1) : string.Empty;
			campo.ActivateInputField ();
			break;
		case "elegir":
			Buscar (args [0]).GetComponent<Dropdown> ().value = int.Parse (args [1]);
			break;
		case "marcar":
			Buscar (args [0]).GetComponent<Toggle> ().isOn = args [1] == "si";
			break;
		case "tocar":
			Input.mousePosition = new Vector3 (float.Parse (args [0], CultureInfo.InvariantCulture), float.Parse (args [1], CultureInfo.InvariantCulture), 0);
			Input.Fire1 = Input.Fire1Pulsado = true;
			Fotogramas (1);
			Input.Fire1 = Input.Fire1Pulsado = false;
			break;
		case "toque":
			Input.Toques.Add (new Touch { phase = Enum.Parse<TouchPhase> (args [0]), position = new Vector2 (float.Parse (args [1], CultureInfo.InvariantCulture), float.Parse (args [2], CultureInfo.InvariantCulture)) });
			Fotogramas (1);
			Input.Toques.Clear ();
			break;
		case "tecla":
			Input.Teclas.Add (Enum.Parse<KeyCode> (args [0]));
			Fotogramas (1);
			Input.Teclas.Clear ();
			break;
		case "fotogramas":
			Fotogramas (int.Parse (args [0]));
			break;
		case "campo":
			FieldInfo f = typeof(DescomponerImagen).GetField (args [0]);
			f.SetValue (Reproductor, Convert.ChangeType (resto.Substring (args [0].Length + 1), f.FieldType, CultureInfo.InvariantCulture));
			break;
		case "ver":
			foreach (GameObject raiz in UnityEngine.SceneManagement.SceneManager.GetActiveScene ().GetRootGameObjects ()) {
				Mostrar (raiz, string.Empty);
			}
			if (RenderSettings.skybox != null) {
				Console.WriteLine ("Cielo: " + string.Join (", ", new string[] { "_FrontTex", "_BackTex", "_LeftTex", "_RightTex", "_UpTex", "_DownTex" }
					.Select (n => RenderSettings.skybox.GetTexture (n) as Texture2D).Select (t => t.width + "x" + t.height + " " + t.Pixel ())));
			}
			break;
		default:
			Console.WriteLine ("Orden desconocida: " + partes [0]);
			break;
		}
	}

	//Lo que haría un botón de la escena: un método público del reproductor, con sus argumentos
	void Llamar(string[] args){
		MethodInfo metodo = typeof(DescomponerImagen).GetMethods ().FirstOrDefault (m => m.Name == args [0] && m.GetParameters ().Length == args.Length - 1);
		if (metodo == null) {
			Console.WriteLine ("No existe el método: " + args [0]);
			return;
		}
		object[] valores = metodo.GetParameters ().Select ((p, i) => Convert.ChangeType (args [i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		try {
			metodo.Invoke (Reproductor, valores);
		} catch (TargetInvocationException e) {
			Motor.Imprimir (e.InnerException);
		}
	}

	//Un objeto activo por su ruta de nombres, por ejemplo BPCasa/Boton
	public static GameObject Buscar(string ruta){
		string[] nombres = ruta.Split ('/');
		GameObject objeto = GameObject.Find (nombres [0]);
		foreach (string nombre in nombres.Skip (1)) {
			objeto = objeto?.transform.Cast<Transform> ().Select (t => t.gameObject).FirstOrDefault (g => g.name == nombre && g.activeSelf);
		}
		if (objeto == null) {
			Console.WriteLine ("No está en la escena: " + ruta);
		}
		return objeto;
	}

	//Nombres, textos, imágenes y posiciones de lo que está activo
	static void Mostrar(GameObject objeto, string sangria){
		if (!objeto.activeSelf) {
			return;
		}
		string linea = sangria + objeto.name;
		if (objeto.GetComponent<Text> () is Text texto) {
			linea += " \"" + texto.text.Replace ("\n", "\\n") + "\" " + texto.font?.name + " " + texto.fontSize + " " + texto.color;
		}
		if (objeto.GetComponent<InputField> () is InputField campo) {
			linea += " [" + campo.text + "]";
		}
		if (objeto.GetComponent<Image> ()?.sprite is Sprite sprite) {
			linea += " imagen " + sprite.rect.width + "x" + sprite.rect.height + " " + sprite.texture.Pixel ();
		}
		if (objeto.GetComponent<Selectable> () is Selectable sel && !sel.interactable) {
			linea += " no interactivo";
		}
		if (objeto.GetComponent<Toggle> () is Toggle marca) {
			linea += marca.isOn ? " marcado" : " sin marcar";
		}
		if (objeto.GetComponent<Dropdown> () is Dropdown lista) {
			linea += " opción " + lista.value;
		}
		if (objeto.GetComponent<Scrollbar> () is Scrollbar barra) {
			linea += " barra " + barra.value.ToString ("0.##") + " tamaño " + barra.size.ToString ("0.##");
		}
		if (objeto.GetComponent<Cardboard> () is Cardboard cardboard) {
			linea += cardboard.VRModeEnabled ? " VR" : " sin VR";
		}
		if (objeto.GetComponent<Camera> () is Camera camara) {
			linea += " ángulos " + camara.transform.localEulerAngles + " campo de visión " + camara.fieldOfView;
		}
		if (objeto.GetComponent<MeshRenderer> () is MeshRenderer malla) {
			linea += " color " + malla.materials [0].color + " icono " + malla.materials [0].mainTexture?.name;
		}
		if (objeto.transform is RectTransform rect && (rect.sizeDelta.x != 0 || rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0)) {
			linea += " tamaño " + rect.sizeDelta + " en " + rect.anchoredPosition;
		}
		if (objeto.transform.position.x != 0 || objeto.transform.position.y != 0 || objeto.transform.position.z != 0) {
			linea += " posición " + objeto.transform.position;
		}
		foreach (Behaviour componente in objeto.GetComponents<Behaviour> ().Where (b => !b.enabled)) {
			linea += " " + componente.GetType ().Name + " desactivado";
		}
		Console.WriteLine (linea);
		foreach (Transform hijo in objeto.transform) {
			Mostrar (hijo.gameObject, sangria + "  ");
		}
	}
}
