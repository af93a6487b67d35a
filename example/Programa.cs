using System;
using System.IO;
using UnityEngine;

//El anfitrión del reproductor: construye la escena y lee una orden por línea de la entrada estándar
//  --proyectos <carpeta>  la carpeta de los proyectos (persistentDataPath queda dos niveles por debajo)
//  --servicio <dirección> la dirección del servicio web (rutaServicio)
public static class Programa {

	public static void Main(string[] args){
		string proyectos = "proyectos";
		string servicio = "http://127.0.0.1:5080/";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args [i] == "--proyectos") {
				proyectos = args [i + 1];
			} else if (args [i] == "--servicio") {
				servicio = args [i + 1];
			}
		}
		Application.persistentDataPath = Path.Combine (Path.GetFullPath (proyectos), "datos", "reproductor");
		Directory.CreateDirectory (Application.persistentDataPath);

		bool salir = false;
		Application.quitting += () => salir = true;
		Anfitrion anfitrion = new Anfitrion (servicio);
		string linea;
		while (!salir && (linea = Console.ReadLine ()) != null) {
			//Una orden mal escrita se muestra y la sesión sigue
			try {
				anfitrion.Ejecutar (linea);
			} catch (Exception e) {
				Motor.Imprimir (e);
			}
		}
	}
}
