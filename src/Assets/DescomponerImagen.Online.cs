using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class DescomponerImagen : MonoBehaviour {

	/*Servicio web: obtener*/

	//Lee el texto de una tabla: Registros[columna][fila], la última fila es la vacía que sigue al último '|'
	string[][] LeerTabla(WWW tabla, int columnas){
		string[] filas = (tabla.error == null ? tabla.text : string.Empty).Split ('|');
		string[][] registros = new string[columnas][];
		for (int c = 0; c < columnas; c++) {
			registros [c] = new string[filas.Length];
			for (int f = 0; f < filas.Length; f++) {
				string[] campos = filas [f].Split ('¿');
				registros [c] [f] = c < campos.Length ? campos [c] : null;
			}
		}
		return registros;
	}

	//Une los campos con el punto decimal, sea cual sea el idioma del dispositivo
	static string Unir(string separador, params object[] campos){
		return string.Join (separador, campos.Select (c => System.Convert.ToString (c, CultureInfo.InvariantCulture)));
	}

	IEnumerator obtenerUsuariosOnline(){
		WWW usuarios = new WWW (rutaServicio + "usuarios");
		yield return usuarios;
		RegistroUsuarios = LeerTabla (usuarios, 1);
	}

	//Proyectos, escenas y puntos calientes del servicio
	IEnumerator obtenerDatosOnlineP(){
		//Cada tabla se lee de su propia descarga: otra petición puede cambiar Obtener mientras tanto
		WWW proyectos = Obtener = new WWW (rutaServicio + "proyectos");
		yield return proyectos;
		RegistrosProyectos = LeerTabla (proyectos, 11);

		WWW escenas = Obtener = new WWW (rutaServicio + "escenas");
		yield return escenas;
		RegistrosEscenas = LeerTabla (escenas, 4);

		WWW puntos = Obtener = new WWW (rutaServicio + "puntos");
		yield return puntos;
		RegistrosPuntosCalientes = LeerTabla (puntos, 32);
	}

	IEnumerator obtenerDatosOnline(){
		yield return StartCoroutine (obtenerDatosOnlineP ());

		//Si una exportación espera los datos se le avisa, si no Update muestra los proyectos online
		if (guardarDatos == 3 || guardarDatos == 7) {
			obtenerDatos = 5;
		} else {
			obtenerDatos = 1;
		}
	}

	//Descarga el icono de IDSProyectos[contarIconos], de uno en uno
	IEnumerator DescargarIconos(){
		if (DescargarIcono != null) {
			yield break;
		}
		DescargarIcono = new WWW (rutaServicio + IDSProyectos [contarIconos] + "/Icono.jpg");
		yield return DescargarIcono;
		Texture2D icono = DescargarIcono.texture;
		IconosIMG.Add (icono);

		//Colocar el icono en el botón del proyecto si se está mostrando
		for (int i = 0; i < RegistrosProyectos [0].Length - 1; i++) {
			if (RegistrosProyectos [0] [i] == IDSProyectos [contarIconos] && icono.width != 8) {
				foreach (Transform boton in PanelProyectosOnline.transform) {
					foreach (Transform hijo in boton) {
						if (boton.name == "BP" + RegistrosProyectos [1] [i] && hijo.name == "Pulsar") {
							hijo.GetComponent<Image> ().sprite = Sprite.Create (icono, new Rect (0, 0, 256, 256), new Vector2 (0, 0));
						}
					}
				}
			}
		}
		contarIconos++;
		DescargarIcono = null;

		//Update pide el siguiente
		DescargaActiva = 1;
	}

	//Descarga los logos que faltan, de uno en uno, con los mismos índices que IDSProyectos
	IEnumerator DescargarLogos(){
		if (DescargarLogo != null) {
			yield break;
		}
		while (contarLogos < IDSProyectos.Count) {
			DescargarLogo = new WWW (rutaServicio + IDSProyectos [contarLogos] + "/Logo.png");
			yield return DescargarLogo;
			LogosIMG.Add (DescargarLogo.texture);
			contarLogos++;
		}
		DescargarLogo = null;
	}

	//Seleccionar un proyecto online: Update lo descarga y lo abre
	public void SelProyectoOnline(int indice){
		SelProyecto = indice;
		SelIndiceProyectos = int.Parse (RegistrosProyectos [8] [indice]);
		versionP = int.Parse (RegistrosProyectos [9] [indice]);
		MetaTags = RegistrosProyectos [10] [indice];
		PanelProgresoCarga.SetActive (true);
		obtenerDatos = 2;
	}

	IEnumerator obtenerLogoOnline(){
		Descargar = new WWW (rutaServicio + RegistrosProyectos [0] [SelProyecto] + "/Logo.png");
		yield return Descargar;
	}

	IEnumerator obtenerImagenesOnline(){
		Descargar = new WWW (rutaServicio + RegistrosProyectos [0] [SelProyecto] + "/" + DesEscenaOnline [ContarEscenasOnline] + "/" + contarImagenes + ".jpg");
		yield return Descargar;
		obtenerDatos = 2;
	}

	/*Archivo de parámetros*/

	//Escribe Parametros.txt del proyecto abierto como lo lee CargarEntorno(ruta, -1)
	public void ExportarEscena(){
		NavegacionProyectos navegacion = Camera.main.GetComponent<NavegacionProyectos> ();
		string nombre = navegacion.NombreProyecto.GetComponent<InputField> ().text;
		string texto = SelIndiceProyectos + "|" + versionP + "|" + MetaTags + "·";
		for (int e = 0; e < navegacion.Escenas.Count; e++) {
			if (e > 0) {
				texto += "$";
			}
			texto += navegacion.Escenas [e].name + ";" + navegacion.Rotacion [e];
			foreach (Transform esfera in navegacion.Escenas [e].transform) {
				//El último: PuntosEscena guarda también los puntos de los proyectos abiertos antes
				PuntosCaliente p = PuntosEscena.Last (x => x.nombre == esfera.name && x.escena == navegacion.Escenas [e].name);
				texto += "|" + Unir ("¿", p.id, p.nombre, Unir (",", p.color.r, p.color.g, p.color.b, p.color.a),
					Unir (",", p.Posicion.x, p.Posicion.y, p.Posicion.z), p.escena, p.Accion.nombre, p.Accion.ruta, p.titulo, p.descripcion,
					p.Posx, p.Posy, p.Posz, p.VisualizarNombre, p.fuenteNombre, p.tamanoFuente, p.ColorRNombre, p.ColorGNombre, p.ColorBNombre,
					p.PosxD, p.PosyD, p.PoszD, p.VisualizarDescrip, p.fuenteDescripcion, p.tamanoDescripcion, p.ColorRDescrip, p.ColorGDescrip, p.ColorBDescrip);
			}
		}
		if (Directory.Exists ("/storage/emulated/0/Download")) {
			File.WriteAllText ("/storage/emulated/0/Download/DALTANO Software/" + nombre + "/Parametros.txt", texto);
		} else {
			File.WriteAllText (Application.persistentDataPath + "/../../" + nombre + "/Parametros.txt", texto);
		}
	}

	/*Servicio web: guardar*/

	//0 puntos, 1 escenas, 2 proyecto: borra la copia online del proyecto abierto
	IEnumerator eliminarDatosOnline(int tabla){
		WWWForm formulario = new WWWForm ();
		formulario.AddField ("proyecto", Camera.main.GetComponent<NavegacionProyectos> ().NombreProyecto.GetComponent<InputField> ().text);
		Guardar = new WWW (rutaServicio + "eliminar/" + new string[] { "puntos", "escenas", "proyectos" } [tabla], formulario);
		yield return Guardar;
	}

	//0 el proyecto, 1 la escena ContarEscenasOnlineExp con sus imágenes, 2 el siguiente punto caliente de la escena
	IEnumerator almacenarDatosOnline(int tabla){
		NavegacionProyectos navegacion = Camera.main.GetComponent<NavegacionProyectos> ();
		string nombre = navegacion.NombreProyecto.GetComponent<InputField> ().text;
		WWWForm formulario = new WWWForm ();
		if (tabla == 0) {
			formulario.AddField ("fila", string.Join ("¿", nombre, "1", "1", "1", usuario, pass, codigo, SelIndiceProyectos, versionP, MetaTags));
			Guardar = new WWW (rutaServicio + "guardar/proyectos", formulario);
		} else if (tabla == 1) {
			string escena = navegacion.Escenas [ContarEscenasOnlineExp].name;
			formulario.AddField ("fila", string.Join ("¿", escena, IndiceProyectos, navegacion.Rotacion [ContarEscenasOnlineExp]));
			for (int n = 0; n < 6; n++) {
				if (Directory.Exists ("/storage/emulated/0/Download")) {
					formulario.AddBinaryData (n.ToString (), File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + nombre + "/" + escena + "/" + n + ".jpg"));
				} else {
					formulario.AddBinaryData (n.ToString (), File.ReadAllBytes (Application.persistentDataPath + "/../../" + nombre + "/" + escena + "/" + n + ".jpg"));
				}
			}
			Guardar = new WWW (rutaServicio + "guardar/escenas", formulario);
		} else {
			if (ContarPuntosOnlineExp <= maxPuntos) {
				PuntosCaliente p = PuntosEscena [indicePunto + ContarPuntosOnlineExp - 1];
				formulario.AddField ("fila", Unir ("¿", p.nombre, p.color.r, p.color.g, p.color.b, p.color.a, p.Posicion.x, p.Posicion.y, p.Posicion.z,
					p.Accion.nombre, p.Accion.ruta, p.titulo, p.descripcion, IndiceEscenas, p.Posx, p.Posy, p.Posz, p.VisualizarNombre, p.fuenteNombre,
					p.tamanoFuente, p.ColorRNombre, p.ColorGNombre, p.ColorBNombre, p.VisualizarDescrip, p.fuenteDescripcion, p.tamanoDescripcion,
					p.ColorRDescrip, p.ColorGDescrip, p.ColorBDescrip, p.PosxD, p.PosyD, p.PoszD));
				Guardar = new WWW (rutaServicio + "guardar/puntos", formulario);
			}

			//Enviados los puntos de la escena, Update sigue con la próxima escena
			if (ContarPuntosOnlineExp >= maxPuntos && ContarEscenasOnlineExp < navegacion.Escenas.Count) {
				guardarDatos = 5;
			}
		}
		yield return Guardar;
	}

	IEnumerator almacenarInfoOnline(){
		WWWForm formulario = new WWWForm ();
		formulario.AddField ("fila", string.Join ("¿", string.Join (",", Emails), NumTelefono, latitud, longitud, IpWifi, NombreCuenta));
		GuardarInfo = new WWW (rutaServicio + "guardar/info", formulario);
		yield return GuardarInfo;
	}

	/*Acción de un punto caliente*/
	public void accion(GameObject Objeto){
		PuntosCaliente punto = PuntosEscena.First (p => p.nombre == Objeto.name && p.escena == Objeto.transform.parent.name);
		if (punto.Accion.nombre == "Link") {
			Application.OpenURL (punto.Accion.ruta);
		} else if (punto.Accion.nombre == "Abrir Archivo") {
			StartCoroutine (DescargarArchivo ());
		}

		IEnumerator DescargarArchivo(){
			string archivo = Path.GetFileName (punto.Accion.ruta);
			DescargaArchivo = new WWW (punto.Accion.ruta);
			PanelDescargar.SetActive (true);
			BotonAceptar.SetActive (false);
			string[] partes = DescargandoArchivo.Split ('-');
			GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = partes [0] + " " + archivo + " " + partes [2];
			yield return DescargaArchivo;

			//Si la descarga falla se dice el error y no se guarda ni se abre nada
			if (DescargaArchivo.error != null) {
				GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = DescargaArchivo.error;
				BotonAceptar.SetActive (true);
				DescargaArchivo = null;
				yield break;
			}

			string destino;
			if (Directory.Exists ("/storage/emulated/0/Download")) {
				destino = "/storage/emulated/0/Download/" + archivo;
				partes = ArchivoAlmacenadoR.Split ('-');
				GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = partes [0] + " " + destino + " " + partes [2];
			} else {
				destino = Application.persistentDataPath + "/" + archivo;
				GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = ArchivoAlmacenadoI;
			}
			File.WriteAllBytes (destino, DescargaArchivo.bytes);
			BotonAceptar.SetActive (true);
			DescargaArchivo = null;
			Application.OpenURL (destino);
		}
	}
}
