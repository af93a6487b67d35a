using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Vectrosity;
using UnityStandardAssets.Characters.FirstPerson;
    
public partial class DescomponerImagen : MonoBehaviour {

	/*Archivos de texto y plano*/
	public void VisualizarProyectosOffline(){

		//En esta variable guardamos el texto con los nombres de los proyectos
		string Proyectos = string.Empty;

		//En este variable guardamos los nombres de los proyectos que se están mostrando en el boton
		string ProyectosCreados = string.Empty;
		

		//Leemos el archivo si tenemos la carpeta en el teléfono
		if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software")) {
			Proyectos = System.IO.File.ReadAllText ("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt");		
		} else {
			Proyectos = System.IO.File.ReadAllText (Application.persistentDataPath + "/../../Proyectos.txt");			
		}

		//Se coloca la barra de desplazamiento en cero
		scrolls.GetComponent<Scrollbar> ().value = 0;

		//Guardamos en un arreglo los nombres de los proyectos
		string[] Projects = Proyectos.Split (',');

		//Mostrar el panel de proyectos online
		PanelProyectosOnline.SetActive (true);

		//Activamos la mascara para evitar interacciones con los elementos de a lado
		mascara.SetActive (true);

		//Desactivar acerca de
		PanelAcercaDe.SetActive (false);

		//Saber si se están mostrando los proyectos online u offline
		ProyectosOnOff = 0;

		//Recorremos todos los archivos de la carpeta
		int MostrarDirectorio = 0;

		//Establecemos el numero de proyectos
		numeroProyectos = Projects.Length;

		//Guardamos cuantos proyectos estan siendo mostrados para mostrar el scroll
		int MostrarIconos = 0;

		//Eliminamos los proyectos mostrados anteriormente
		foreach(Transform hijo in PanelProyectosOnline.transform)
		{
			Destroy (hijo.gameObject);
		}

		for (; MostrarDirectorio < Projects.Length; MostrarDirectorio++) {

			//Buscamos si existe la carpeta con el nombre del proyecto
			if (System.IO.Directory.Exists ("/storage/emulated/0/Download/DALTANO Software/" + Projects [MostrarDirectorio]) && !(ProyectosCreados + ",").Contains("," + Projects [MostrarDirectorio] + ",")) {

					//Creamos el botón
					GameObject NuevoProyecto = Instantiate (Boton2);
					NuevoProyecto.name = "BP" + Projects [MostrarDirectorio];

					//Asignamos el padre
					NuevoProyecto.transform.SetParent (PanelProyectosOnline.transform);
					NuevoProyecto.GetComponentInChildren<Text> ().text = Projects [MostrarDirectorio];

					//temporal para actualziar las imágenes
					string Proyecto = Projects [MostrarDirectorio];

					//if exists image logo and icon, search the files and show it
					foreach (Transform hijo in NuevoProyecto.transform) {

							//If exist icon.jpg show it 
							if (hijo.name == "Boton") {
									
								//If path exist the icon, show it
							if (System.IO.File.Exists ("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Icono.jpg")) {

									Texture2D texture = new Texture2D (2, 2);
									texture.LoadImage (System.IO.File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Icono.jpg"));

									hijo.GetComponent<Image> ().sprite = Sprite.Create(texture, new Rect(0, 0, 256,256),new Vector2(0, 0));
							}

							//And then we add to button event to load the project
							//Activate load offline project
							hijo.GetComponentInChildren<Button> ().onClick.AddListener(delegate{CargarProyectoOffline("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Parametros.txt");});

						}else if(hijo.name == "Borrar"){
							
							//Activate delete project panel
							hijo.GetComponent<Button> ().onClick.AddListener(delegate{MostrarPanelBorrar(Proyecto);});

						//Show logo	
						}else if(hijo.name == "Logo"){		
							//If the path exist the logo, then show logo
							if (System.IO.File.Exists ("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Logo.png") && Projects [MostrarDirectorio] != string.Empty) {

									Texture2D texture = new Texture2D (2, 2);
									texture.LoadImage (System.IO.File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Logo.png"));

									hijo.GetComponent<Image> ().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width,texture.height),new Vector2(0, 0));
								
									hijo.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
									float PorcentajeTamaño = 0;

									//Fit image
									if (texture.width > 130) {
										PorcentajeTamaño = 130f / texture.width;

										if (texture.height * PorcentajeTamaño > 75) {
										PorcentajeTamaño = 75f / texture.height;

										//Default size of logo
										hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (texture.width * PorcentajeTamaño, 75);

										//Default position of logo
										hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-1 * (texture.width * PorcentajeTamaño) / 2, -35);	

										} else {
									//Default size of logo
										hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2(130, texture.height * PorcentajeTamaño);

									//Default position of logo
										hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-65, -1 * (texture.height * PorcentajeTamaño) / 2);
										}
									} else if (texture.height > 75) {
										PorcentajeTamaño = 75f / texture.height;

										//Default size of logo
										hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (texture.width * PorcentajeTamaño, 75);

										//Default position of logo
										hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-1 * (texture.width * PorcentajeTamaño) / 2, -35);
									}
											
							} 
						}
				}

					//Aumentar el número de elementos mostrado
					MostrarIconos++;

					//Añadimos el proyecto a lista para no ser mostrado de nuevo
					ProyectosCreados += "," + Projects [MostrarDirectorio];

					//Reestablecemos la escala
					NuevoProyecto.transform.localScale = new Vector3 (1, 1, 1);

					//Ajustar el panel de acuerdo con el tamaño de pantalla
					PanelProyectosOnline.GetComponent<GridLayoutGroup> ().cellSize = new Vector2 ((GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5, (GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5);

						//We verify if the exists in device the logo or icon search in the folder and show it here
				}else if(System.IO.Directory.Exists(Application.persistentDataPath + "/../../" + Projects[MostrarDirectorio]) && !(ProyectosCreados + ",").Contains("," + Projects[MostrarDirectorio] + ",") && Projects[MostrarDirectorio] != string.Empty){

					//Creamos el botón
					GameObject NuevoProyecto = Instantiate (Boton2);
					NuevoProyecto.name = "BP" + Projects [MostrarDirectorio];

					//Asignamos el padre
					NuevoProyecto.transform.SetParent (PanelProyectosOnline.transform);
					NuevoProyecto.GetComponentInChildren<Text> ().text = Projects [MostrarDirectorio];

					//temporal para actualziar las imágenes
					string Proyecto = Projects [MostrarDirectorio];

					//if exists image logo and icon, search the files and show it
					foreach (Transform hijo in NuevoProyecto.transform) {

						//If exist icon.jpg show it 
						if (hijo.name == "Boton") {

							//If the path gives true show the icon
							if (System.IO.File.Exists (Application.persistentDataPath + "/../../" + Proyecto + "/Icono.jpg")) {

								Texture2D texture = new Texture2D (2, 2);
								texture.LoadImage (System.IO.File.ReadAllBytes (Application.persistentDataPath + "/../../" + Proyecto + "/Icono.jpg"));

								hijo.GetComponent<Image> ().sprite = Sprite.Create(texture, new Rect(0, 0, 256,256),new Vector2(0, 0));
							}

							//And then we add to button event to load the project
							//Activate load offline project
							hijo.GetComponentInChildren<Button> ().onClick.AddListener(delegate{CargarProyectoOffline(Application.persistentDataPath + "/../../" + Proyecto + "/Parametros.txt");});

						}else if(hijo.name == "Borrar"){
							
							//Activate delete project panel
							hijo.GetComponent<Button> ().onClick.AddListener(delegate{MostrarPanelBorrar(Proyecto);});

						}//Show logo
							else if(hijo.name == "Logo"){
							//Only show logo if the path if it is in the device
							if (System.IO.File.Exists (Application.persistentDataPath + "/../../" + Proyecto + "/Logo.png")) {

								Texture2D texture = new Texture2D (2, 2);
								texture.LoadImage (System.IO.File.ReadAllBytes (Application.persistentDataPath + "/../../" + Proyecto + "/Logo.png"));

								hijo.GetComponent<Image> ().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width,texture.height),new Vector2(0, 0));

								hijo.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
								float PorcentajeTamaño = 0;

								//Fit image
								if (texture.width > 130) {
									PorcentajeTamaño = 130f / texture.width;

									if (texture.height * PorcentajeTamaño > 75) {
										PorcentajeTamaño = 75f / texture.height;

										//Default size of logo
										hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (texture.width * PorcentajeTamaño, 75);

										//Default position of logo
										hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-1 * (texture.width * PorcentajeTamaño) / 2, -35);	

									} else {
										//Default size of logo
										hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2(130, texture.height * PorcentajeTamaño);

										//Default position of logo
										hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-65, -1 * (texture.height * PorcentajeTamaño) / 2);
									}
								} else if (texture.height > 75) {
									PorcentajeTamaño = 75f / texture.height;

									//Default size of logo
									hijo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (texture.width * PorcentajeTamaño, 75);

									//Default position of logo
									hijo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-1 * (texture.width * PorcentajeTamaño) / 2, -35);
								}

							} 
						}
					}

					//Aumentar el número de elementos mostrado
					MostrarIconos++;

					//Añadimos el proyecto a lista para no ser mostrado de nuevo
					ProyectosCreados += "," + Projects [MostrarDirectorio];

					//Reestablecemos la escala
					NuevoProyecto.transform.localScale = new Vector3 (1, 1, 1);

					//Ajustar el panel de acuerdo con el tamaño de pantalla
					PanelProyectosOnline.GetComponent<GridLayoutGroup> ().cellSize = new Vector2 ((GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5, (GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5);

				}

			}
			//Ajustamos el tamaño del panel en el cual se muestran los proyectos
			if (MostrarIconos > 6) {
				scrolls.SetActive (true);
			} else {
				//Desactivamos la barra de desplazamiento
				scrolls.SetActive (false);
			}

		}

		//Cargar proyecto offline
		public void CargarProyectoOffline(string ruta){

			//Save photo
			rutaCarga = ruta;

			//saber en que entorno carga la imagen
			cargarNEntorno = 1;
		}

		//Mostrar panel borrar
		public void MostrarPanelBorrar(string nombre){
			borrarProyecto = nombre;
			PanelBorrarProyecto.SetActive (true);

			//Retornamos el texto
			string[] TextoBorrado = DeseasEliminar.Split ('-');

			//Cambiamos el texto del panel
			GameObject.Find ("TextoBorrado").GetComponent<Text> ().text = TextoBorrado [0] + " " + nombre + " " + TextoBorrado [2];
		}

		//Cancelar borrado
		public void CancelarBorrar (){
			borrarProyecto = string.Empty;
		    PanelBorrarProyecto.SetActive(false);
		}

		//Metodo para verificar palabras
		private int VerificarPalabras(string palabra1, string palabra2){

			//0 = No es igual
			//1 = Si es igual
			int resultado = 0;

			//Verificamos si la palabra la cual queremos buscar por ahora no es igual a 0
			if (palabra1.Length >= palabra2.Length && palabra2.Length > 0) {

				//Array para alamacenar los index de las letras que son mayuscula
				int[] Inicializacion = new int[palabra1.Length];	

				//Saber cual es el index que inicia
				for (int i = 0; i < Inicializacion.Length; i++) {

					//Asignamos -1 si no esta
					Inicializacion [i] = -1;
				}

				//Establecemos el tamaño de la matriz
				char[][] Matriz = new char[palabra1.Length][];

				//Las variables para la comparación
				char[] palabraMinimas = palabra1.ToLower ().ToCharArray ();
				char[] palabramayuscula = palabra1.ToUpper ().ToCharArray ();

				//Letras comparacion minimas y mayusculas
				char[] palabraComparacionMinimas = palabra2.ToLower ().ToCharArray ();
				char[] palabraComparacionMayusculas = palabra2.ToUpper ().ToCharArray ();

				//Verificar en que letra coincide con la primera de las palabras por comparar
				int indexInicializacion = 0;
				for (int i = 0; i < palabramayuscula.Length; i++) {

					//Verificamos que coincida en mayusculas o minusculas
					if (palabraMinimas [i] == palabra2 [0]) {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == palabra2 [0]) {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'Á' && palabra2 [0] == 'a') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'É' && palabra2 [0] == 'e') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'Í' && palabra2 [0] == 'i') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'Ó' && palabra2 [0] == 'o') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'Ú' && palabra2 [0] == 'u') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'A' && palabra2 [0] == 'á') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'E' && palabra2 [0] == 'é') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'I' && palabra2 [0] == 'í') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'O' && palabra2 [0] == 'ó') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'U' && palabra2 [0] == 'ú') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'A' && palabra2 [0] == 'Á') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'E' && palabra2 [0] == 'É') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'I' && palabra2 [0] == 'Í') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'O' && palabra2 [0] == 'Ó') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					} else if (palabramayuscula [i] == 'U' && palabra2 [0] == 'Ú') {
						Inicializacion [indexInicializacion] = i;
						indexInicializacion++;
					}
				}

				//Rellenamos las filas en las que esta la coincidencia de palabras
				for (int i = 0; i < Inicializacion.Length; i++) {

					//Verificamos cual es el index que inicia las filas de inicialización 
					if (Inicializacion [i] != -1) {

						//Rellenamos los tamaños de las columnas, las cuales es del mismo tamaño de la palabra de comparación
						Matriz [i] = new char[palabra2.Length];

						//rellenar los caracteres que no existen
						for (int j = 0; j < Matriz [i].Length; j++) {
							Matriz [i] [j] = '}';
						}

						//Rellenar los caracteres que existen
						for (int j = 0; j < palabra2.Length ; j++) {

							for (int k = Inicializacion [i]; k < palabramayuscula.Length; k++) {
								
								//Saber si la letra es igual a la segunda palabra (Minuscula)
								if (palabraMinimas [k] == palabra2 [j]) {

										if (palabraComparacionMinimas [j] == palabra1 [k] || palabraComparacionMayusculas [j] == palabra1 [k]) {
										
											//Verificamos que anteriormente no se haya guardado el mismo valor
											if (j > 0 && Matriz [i] [j - 1] != '}') {

												//Verificamos que la planilla anterior este igual
												if (k > 0 && palabra1 [k - 1] == Matriz [i] [j - 1]) {
													Matriz [i] [j] = palabra1 [k];
												}

											} else if (j == 0 && k == Inicializacion [i]) {
												Matriz [i] [j] = palabra1 [k];						
											}
											continue;	
										}
								} 
									
								//Saber si la letra es igual a la segunda palabra (Mayuscula)
								if (palabramayuscula [k] == palabra2 [j]) {

										if (palabraComparacionMinimas [j] == palabra1 [k] || palabraComparacionMayusculas [j] == palabra1 [k]) {

										//Verificamos que anteriormente no se haya guardado el mismo valor
										if (j > 0 && Matriz [i] [j - 1] != '}') {

											//Verificamos que la planilla anterior este igual
											if (k > 0 && palabra1 [k - 1] == Matriz [i] [j - 1]) {
												Matriz [i] [j] = palabra1 [k];
											}

										} else if (j == 0 && k == Inicializacion [i]) {
											Matriz [i] [j] = palabra1 [k];						
										}
										continue;	
									}
								}

								//verificamos si la letra es mayuscula con acento y es igual a una minuscula con acento o sin acento
								if (palabramayuscula [k] == 'Á' && palabra2 [j] == 'a') {

									if (palabra1 [k] == 'a' || palabra1 [k] == 'á' || 
										palabra1 [k] == 'A' || palabra1 [k] == 'Á') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'É' && palabra2 [j] == 'e') {

									if (palabra1 [k] == 'e' || palabra1 [k] == 'é' || 
										palabra1 [k] == 'E' || palabra1 [k] == 'É') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'Í' && palabra2 [j] == 'i') {

									if (palabra1 [k] == 'i' || palabra1 [k] == 'í' || 
										palabra1 [k] == 'I' || palabra1 [k] == 'Í') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'Ó' && palabra2 [j] == 'o') {

									if (palabra1 [k] == 'o' || palabra1 [k] == 'ó' || 
										palabra1 [k] == 'O' || palabra1 [k] == 'Ó') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'Ú' && palabra2 [j] == 'u') {

									if (palabra1 [k] == 'u' || palabra1 [k] == 'ú' || 
										palabra1 [k] == 'U' || palabra1 [k] == 'Ú') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
										}
								}
									
								//Minuscula
								if (palabramayuscula [k] == 'A' && palabra2 [j] == 'á') {

									if (palabra1 [k] == 'a' || palabra1 [k] == 'á' || 
										palabra1 [k] == 'A' || palabra1 [k] == 'Á') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
										}
								}

								if (palabramayuscula [k] == 'E' && palabra2 [j] == 'é') {

									if (palabra1 [k] == 'e' || palabra1 [k] == 'é' || 
										palabra1 [k] == 'E' || palabra1 [k] == 'É') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
										}
								}

								if (palabramayuscula [k] == 'I' && palabra2 [j] == 'í') {

									if (palabra1 [k] == 'i' || palabra1 [k] == 'í' || 
										palabra1 [k] == 'I' || palabra1 [k] == 'Í') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
										}
								}

								if (palabramayuscula [k] == 'O' && palabra2 [j] == 'ó') {

									if (palabra1 [k] == 'o' || palabra1 [k] == 'ó' || 
										palabra1 [k] == 'O' || palabra1 [k] == 'Ó') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
										}
								}

								if (palabramayuscula [k] == 'U' && palabra2 [j] == 'ú') {
										
									if (palabra1 [k] == 'u' || palabra1 [k] == 'ú' || 
										palabra1 [k] == 'U' || palabra1 [k] == 'Ú') {
											Matriz [i] [j] = palabra1 [k];
											continue;	
									}
								}

								//Mayuscula
								if (palabramayuscula [k] == 'A' && palabra2 [j] == 'Á') {

									if (palabra1 [k] == 'A' || palabra1 [k] == 'Á' || 
										palabra1 [k] == 'a' || palabra1 [k] == 'á') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'E' && palabra2 [j] == 'É') {

									if (palabra1 [k] == 'E' || palabra1 [k] == 'É' || 
										palabra1 [k] == 'e' || palabra1 [k] == 'é') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'I' && palabra2 [j] == 'Í') {

									if (palabra1 [k] == 'I' || palabra1 [k] == 'Í' || 
										palabra1 [k] == 'i' || palabra1 [k] == 'í') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'O' && palabra2 [j] == 'Ó') {

									if (palabra1 [k] == 'O' || palabra1 [k] == 'Ó' || 
										palabra1 [k] == 'o' || palabra1 [k] == 'ó') {
										Matriz [i] [j] = palabra1 [k];
										continue;	
									}
								}

								if (palabramayuscula [k] == 'U' && palabra2 [j] == 'Ú') {

									if (palabra1 [k] == 'U' || palabra1 [k] == 'Ú' || 
										palabra1 [k] == 'u' || palabra1 [k] == 'ú') {
										Matriz [i] [j] = palabra1 [k];
									} 
								} 

							}

						}
					}
				}

				//Verificar si la primera parte de la palabra coincide con la palabra
				for (int i = 0; i < Matriz.Length; i++) {

						//Generar la palabra correspondiente
						string palabraEjemplo= string.Empty;

						if (Matriz [i] != null) {
							for (int j = 0; j < Matriz [i].Length; j++) {

								//Verificamos que la matriz no se vaya a salir
								if (j < palabra2.Length) {
									palabraEjemplo += Matriz [i] [j];
								} else {
									break;
								}

						}

						//Verificamos si la palabra equivalente se encuentra en la palabra
						if(palabra1.Contains(palabraEjemplo)){
							resultado = 1;
						}
					}

				}

			} else if(palabra2.Length == 0){
				resultado = 1;
			}

			//By last return result
			return resultado;
		}

		//Metodo para eliminar un proyecto offline
		public void EliminarOffline(){

			//ocultamos el panel
			PanelBorrarProyecto.SetActive(false);


			//Verificamos si existe la carpeta en el teléfono y en directories
			//---------------------
			if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software/" + borrarProyecto)){
				System.IO.Directory.Delete("/storage/emulated/0/Download/DALTANO Software/" + borrarProyecto, true);
			}else if (System.IO.Directory.Exists(Application.persistentDataPath + "/../../" + borrarProyecto)){
				System.IO.Directory.Delete(Application.persistentDataPath + "/../../" + borrarProyecto, true);
			}
			//----------------------

			//Eliminar el proyecto de la lista de proyectos el txt
			if (System.IO.File.Exists ("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt")) {

				//Leemos la lista
				string ListaProyectos =  System.IO.File.ReadAllText ("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt");

				//Array con los nombres
				string[] NombreProyectos = ListaProyectos.Split(',');

				//Nueva lista
				int NuevaLista = 0;

				string NLista = string.Empty;
				for (; NuevaLista < NombreProyectos.Length; NuevaLista++) {

					//Si el nombre es igual proyecto a borrar no se añade
					if (NombreProyectos [NuevaLista] != borrarProyecto && NuevaLista == 0) {
						NLista = NombreProyectos [NuevaLista];						
					} else if (NombreProyectos [NuevaLista] != borrarProyecto && NuevaLista != 0) {
						NLista += "," + NombreProyectos [NuevaLista];
					}
				}

				//Guardamos los cambios en el archivo
				System.IO.File.WriteAllText("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt",NLista);

				//Cantidad de elementos
				int RemoviendoElementos = 0;

				//Eliminamos todos los botones que queremos borrar
				List<GameObject> Borrados = new List<GameObject>();

				foreach (Transform hijo in PanelProyectosOnline.transform) 
				{
					//Verificamos que sea igual para eliminarlo
					if (hijo.name == "BP" + borrarProyecto) {
						Borrados.Add (hijo.gameObject);
						RemoviendoElementos++;
					}
				}

				//Destruimos objeto por objeto
				for (int k = 0; k < Borrados.Count; k++) {
					DestroyImmediate (Borrados [k]);
				}
					
				//Removemos los elementos borrados
				numeroProyectos = numeroProyectos - RemoviendoElementos;

				//Establecemos el panel en true
				PanelDescargar.SetActive (true);
				BotonAceptar.SetActive (true);

				//Saber cuandos elementos se van a descargar
				scrolls.GetComponent<Scrollbar> ().value = 0;
				GameObject.Find ("ScrollbarDescarga").GetComponent<Scrollbar> ().size = 1;

				//Retornamos el texto
				string[] TextoBorrado = ProyectoBorrado.Split('-');

				//Cambiamos el texto del panel
				GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = TextoBorrado[0] + " " + borrarProyecto + " " + TextoBorrado [2];

			}
				
				//Eliminar el proyecto de la lista de proyectos el txt
				if (System.IO.File.Exists (Application.persistentDataPath + "/../../Proyectos.txt")) {

					//Leemos la lista
					string ListaProyectos =  System.IO.File.ReadAllText (Application.persistentDataPath + "/../../Proyectos.txt");

					//Array con los nombres
					string[] NombreProyectos = ListaProyectos.Split(',');

					//Nueva lista
					int NuevaLista = 0;

					string NLista = string.Empty;
					for (; NuevaLista < NombreProyectos.Length; NuevaLista++) {

						//Si el nombre es igual proyecto a borrar no se añade
						if (NombreProyectos [NuevaLista] != borrarProyecto && NuevaLista == 0) {
							NLista = NombreProyectos [NuevaLista];						
						} else if (NombreProyectos [NuevaLista] != borrarProyecto && NuevaLista != 0) {
							NLista += "," + NombreProyectos [NuevaLista];
						}
					}

					//Guardamos los cambios en el archivo
					System.IO.File.WriteAllText(Application.persistentDataPath + "/../../Proyectos.txt",NLista);

					//Cantidad de elementos
					int RemoviendoElementos = 0;

					//Eliminamos todos los botones que queremos borrar
					List<GameObject> Borrados = new List<GameObject>();

					foreach (Transform hijo in PanelProyectosOnline.transform) 
					{
						//Verificamos que sea igual para eliminarlo
						if (hijo.name == "BP" + borrarProyecto) {
							Borrados.Add (hijo.gameObject);
							RemoviendoElementos++;
						}
					}

					//Destruimos objeto por objeto
					for (int k = 0; k < Borrados.Count; k++) {
						Destroy (Borrados [k]);
					}

					//Removemos los elementos borrados
					numeroProyectos = numeroProyectos - RemoviendoElementos;

					//Establecemos el panel en true
					PanelDescargar.SetActive (true);
					BotonAceptar.SetActive (true);

					//Saber cuandos elementos se van a descargar
					scrolls.GetComponent<Scrollbar> ().value = 0;
					GameObject.Find ("ScrollbarDescarga").GetComponent<Scrollbar> ().size = 1;

					//Retornamos el texto
					string[] TextoBorrado = ProyectoBorrado.Split('-');

					//Cambiamos el texto del panel
					GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = TextoBorrado[0] + " " + borrarProyecto + " " + TextoBorrado [2];

				}	

		}




	/*Interacción con scroll*/
	public void scroll(){

		PanelProyectosOnline.GetComponent<RectTransform> ().anchoredPosition = new Vector2(PanelProyectosOnline.GetComponent<RectTransform>().anchoredPosition.x, GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value * ((numeroProyectos - 6) / 3) * 470);
	}

	//Método que habilita la etiqueta cuando se hace click en el cardboard
	public void visualizarEtiqueta (){

		ObjetoDescripcion.SetActive(true);
		ObjetoTitulo.SetActive(true);
		ObjetoAccion.SetActive(true);
	}

	//Métodos

	//Método que alterna la realidad virtual
	public void realidadvirtual(){
		if (vr == 1) {
			//Desactivar la etiqueta texto cuando no se esta en realidad virtual

			//Ocultar titulo y descripción
			ObjetoTitulo.SetActive (false);
			ObjetoDescripcion.SetActive (false);

			//Desactivar Cardboard Head
			GameObject.Find ("CardboardMain").GetComponent<Cardboard> ().VRModeEnabled = false;

			//Activamos la interfaz normal de Unity
			GameObject.Find ("Overlay Canvas").GetComponent<Canvas> ().enabled = true;

			//Desactivamos el Canvas de la plataforma
			GameObject.Find ("Floor Canvas").GetComponent<Canvas> ().enabled = false;

			//Desactivar el GazeInputModule del Event System
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().enabled = false;

			//Activar el Event System
			GameObject.Find ("EventSystem").GetComponent<StandaloneInputModule> ().enabled = true;

			//Desactivar el cursor GazeInput
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().cursor.SetActive (false);

			//Activamos la pulsacion de las letras
			Acelerometro ();

			//Desactivar la información
			ObjetoAccion.SetActive (false);

			//Indicar que se debe cambiar
			vr = 0;

		} else {

			//Activar el cursor del GazeInput
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().cursor.SetActive (true);

			//Activar el cardboard
			GameObject.Find ("CardboardMain").GetComponent<Cardboard> ().enabled = true;

			//Activar cardboard Head
			GameObject.Find ("CardboardMain").GetComponent<Cardboard> ().VRModeEnabled = true;

			//Activar cardboard Head
			GameObject.Find ("Head").GetComponent<CardboardHead> ().enabled = true;

			//Desactivar la Overlay Canvas del Canvas (Interfaz normal cuando no es realidad virtual)
			GameObject.Find ("Overlay Canvas").GetComponent<Canvas> ().enabled = false;

			//Activamos el Canvas de la plataforma
			GameObject.Find ("Floor Canvas").GetComponent<Canvas> ().enabled = true;

			//Activar el Event System
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().enabled = true;

			//Desactivar el StandaloneInputModule
			GameObject.Find ("EventSystem").GetComponent<StandaloneInputModule> ().enabled = false;

			//Desactivar el FirstPersonController
			GameObject.Find ("FPSController").GetComponent<FirstPersonController> ().enabled = false;

			//Desactivar la información
			ObjetoAccion.SetActive (false);

			//Cambiar al angulo por defecto
			Camera.main.transform.localEulerAngles = new Vector3 (0, 0, 0);

			//Indicar que se debe cambiar
			vr = 1;
		}
	}

	//Para mostrar el panel con los proyectos en linea
	public void MostrarPanelLogin(){

		//Desactivar la en caso de este activo
		PanelAcercaDe.SetActive (false);

		//Antes de mostrar el panel ver si estan logueado o no
		if (idcreador == 0 && TipoUsuario == "0") {
			PanelLogin.SetActive (true);
		} else {

			//Activar a mostrar los proyetos
			PanelProyectosOnline.SetActive(true);	

			//Cambiar el valor que muestra los proyectos offline
			ProyectosOnOff = 1;

			//Activar mascara
			mascara.SetActive (true);

			//Eliminar descargas
			numeroProyectos = RegistrosProyectos [0].Length;
			foreach(Transform hijo in PanelProyectosOnline.transform)
			{
				//Eliminar cada uno de los proyectos
				Destroy (hijo.gameObject);
			}

			//obtener el total de proyectos mostrados con las condiciones impuestas
			int TotalProyectosMostrados = 0;

			//Creamos los proyectos de acuerdo a la plantilla creada
			for (int i = 0; i < RegistrosProyectos [0].Length - 1; i++) {

				//Verificar que el proyecto este creado y aprobado
				if (RegistrosProyectos [2] [i] == "1" && RegistrosProyectos [3] [i] == "1" && RegistrosProyectos [4] [i] == "1") {						

					//Verificar que el ID no se haya guardado
					if (!IDSProyectos.Contains (RegistrosProyectos [0] [i])) {
						IDSProyectos.Add (RegistrosProyectos [0] [i]);
					}

					//Creamos el botón
					GameObject NuevoProyecto = Instantiate (Boton);
					NuevoProyecto.name = "BP" + RegistrosProyectos [1] [i];
					NuevoProyecto.transform.SetParent (PanelProyectosOnline.transform);
					NuevoProyecto.GetComponentInChildren<Text>().text = RegistrosProyectos [1] [i];

					//Agregar acción a dichos botones
					AsignarPara (i, NuevoProyecto);

					//Colocar el icono correspondiente
					for (int n = 0; n < IconosIMG.Count; n++) {

						//Verificar si el ID registrado es el mismo que tiene la texture del icono
						if (RegistrosProyectos [0] [i] == IDSProyectos [n] && IconosIMG [n].width != 8) {

							//Colocar la imagen respectiva
							foreach (Transform hijo in NuevoProyecto.transform) {

								//Verificar si es "pulsar"
								if (hijo.name == "Pulsar") {
									hijo.GetComponent<Image>().sprite = Sprite.Create(IconosIMG[n], new Rect(0, 0, 256, 256), new Vector2(0, 0));
									break;
								}

							}

							//Finaliza el ciclo for que recorre las texturas
							break;
						}

					}

					//Reestablecemos la escala
					NuevoProyecto.transform.localScale = new Vector3 (1, 1, 1);

					//Ajustar el panel de acuerdo con el tamaño de pantalla
					PanelProyectosOnline.GetComponent<GridLayoutGroup> ().cellSize = new Vector2 ((GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5, (GameObject.Find ("Overlay Canvas").GetComponent<RectTransform> ().rect.width - 150) / 5);
					TotalProyectosMostrados++;
				}

			}

			//Solo descargar si esta activo
			if (PanelProyectosOnline.activeSelf) {

				//Si la lista local esta menor que el servidor, oosea, necesitamos descargar más iconos
				if(IconosIMG.Count < IDSProyectos.Count){

					//Descargar los iconos
					StartCoroutine (DescargarIconos ());
					StartCoroutine (DescargarLogos ());

				} 

				//Ajustamos el tamaño del panel en el cual se muestran los proyectos
				if (TotalProyectosMostrados > 6) {
					scrolls.SetActive (true);
				} else {
					//Desactivamos la barra de desplazamiento
					scrolls.SetActive (false);
				}

			}

		}

	}

	//Asignar la acción que corresponden a los botones de proyectos online
	public void AsignarAccion(GameObject Objeto, GameObject Boton){

			//Activate load online project
		Boton.GetComponentInChildren<Button> ().onClick.AddListener(delegate{accion(Objeto);});
			

	}
}
