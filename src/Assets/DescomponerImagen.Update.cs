/*
 * Runs the per-frame logic of a panorama tour viewer and defines UNITY_CARDBOARD for this file.
 * Each frame it reads touch, keyboard and pointer input, moves the camera, and advances several
 * download and upload sequences driven by integer flags (obtenerDatos, guardarDatos,
 * contarEstadoGuardado, VerObtenerLogo). The coroutines started here leave requests in Obtener,
 * Guardar and Descargar, and later frames poll their isDone before moving a flag on, so the order
 * of the blocks within one frame decides which step fires first. Importing saves six JPG images
 * per scene under a per-project folder. It then rebuilds scenes, menu buttons, hot-spot spheres
 * and PuntosEscena from the RegistrosEscenas and RegistrosPuntosCalientes tables. DentroDeCarpeta
 * decides whether each scene folder may be written.
 */
#define UNITY_CARDBOARD

using System;
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Net.Mail;
using System.Security.Cryptography;

public partial class DescomponerImagen : MonoBehaviour {
	/// <summary>
	/// Called by Unity once per frame. Each block below checks its own flags, so several blocks can
	/// act in the same frame, and a block that changes a flag can switch off or enable a block
	/// further down in that same pass.
	/// </summary>
	void Update () {
		// Icon downloads start only while fewer icons than project IDs are loaded, the project
		// panel is visible and DescargaActiva is 1. Clearing DescargaActiva before StartCoroutine
		// stops later frames from starting a second download until it is set back to 1.
		if (IconosIMG.Count < IDSProyectos.Count && PanelProyectosOnline.activeSelf == true && DescargaActiva == 1) {
			DescargaActiva = 0;
			StartCoroutine (DescargarIconos ());
		}
		// With two or more fingers down, the first-person controller is disabled so a multi-finger
		// gesture does not also turn the view. It is re-enabled on any frame with fewer than two
		// touches.
		if (Input.touchCount > 1) {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().enabled = false;
		} else {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().enabled = true;
		}
		// A stationary first touch records its screen y as the reference point for drag scrolling
		// of the project list.
		if (Input.touchCount > 0 ) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Stationary && scrolls.activeSelf == true) {
				TouchValor = Input.GetTouch (0).position.y;
			}
		}
		// While the first touch moves, each step moves the scrollbar by Velocidad and stores the
		// new y as the reference. Moving up lowers the value and moving down raises it, but only
		// while the value is inside 0 to 1. For example, a value of 0.95 with Velocidad 0.1 on a
		// downward move is set to 1.05, which Scrollbar keeps within its 0 to 1 range.
		if (Input.touchCount > 0 ) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Moved && scrolls.activeSelf == true) {
				if (TouchValor < Input.GetTouch (0).position.y && GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value > 0) {
					TouchValor = Input.GetTouch (0).position.y;
					GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value = GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value - Velocidad;
				} else if (TouchValor > Input.GetTouch (0).position.y && GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value < 1) {
					TouchValor = Input.GetTouch (0).position.y;
					GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value = GameObject.Find ("ScrollbarProyectos").GetComponent<Scrollbar> ().value + Velocidad;
				}
			}
		}
		// tiempo2 grows by twice the frame time, so the loading panel stays up for about 1.5
		// seconds (3 / 2) before CargarEntorno runs with rutaCarga and index -1. The else branch
		// resets both values, so the load fires once per request.
		if (tiempo2 < 3 && cargarNEntorno == 1) {
			tiempo2 += Time.deltaTime * 2;
			PanelDescargar.SetActive (true);
			BotonAceptar.SetActive (false);
			GameObject.Find ("TextoDescarga").GetComponent<Text> ().text = CargandoProyecto2 + "...";
			GameObject.Find ("ScrollbarDescarga").GetComponent<Scrollbar> ().size = 0;
		} else if (tiempo2 >= 3) {
			tiempo2 = 0;
			cargarNEntorno = 0;
			CargarEntorno (rutaCarga, -1);
		}
		// After an import, each scene's first image becomes the sprite of its menu button "BM" +
		// scene name, one scene roughly every half second, because tiempo3 grows by twice the
		// frame time up to 1. The menu panel is briefly activated because GameObject.Find does not
		// return inactive objects. With three scenes, the buttons update at about 0.5, 1.0 and 1.5
		// seconds, and the next threshold clears imagenPrimeraCargada.
		if (imagenPrimeraCargada == 1 && tiempo3 < 1) {
			tiempo3 += Time.deltaTime * 2;
		} else if (imagenPrimeraCargada == 1 && tiempo3 >= 1 && contarimagenPrimera < Camera.main.GetComponent<NavegacionProyectos> ().Escenas.Count) {
			PanelMenuEscenas.SetActive (true);
			GameObject.Find ("BM" + Camera.main.GetComponent<NavegacionProyectos> ().Escenas [contarimagenPrimera].name).GetComponent<Image> ().sprite = Sprite.Create (ImagenPrimera [contarimagenPrimera], new Rect (0, 0, ImagenPrimera [contarimagenPrimera].width, ImagenPrimera [contarimagenPrimera].height), new Vector2(0,0));
			contarimagenPrimera++;
			PanelMenuEscenas.SetActive (false);
			tiempo3 = 0;
		} else if (imagenPrimeraCargada == 1 && tiempo3 >= 1 && contarimagenPrimera >= Camera.main.GetComponent<NavegacionProyectos> ().Escenas.Count) {
			imagenPrimeraCargada = 0;
			tiempo3 = 0;
		}

		// When contarInfo reaches exactly 4, the info is stored online and the counter goes back
		// to 0, so the store runs once per four counts.
		if (contarInfo == 4) {
			StartCoroutine (almacenarInfoOnline ());
			contarInfo = 0;
		}

		// While DescargaArchivo exists, the download bar shows its upload progress as a 0 to 1
		// fraction.
		if (DescargaArchivo != null) {
			GameObject.Find ("ScrollbarDescarga").GetComponent<Scrollbar> ().size = DescargaArchivo.uploadProgress;
		}

		// The gaze cursor of the event system is visible only when vr is 1. Any other value hides
		// it.
		if (vr == 1) {
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().cursor.SetActive (true);
		} else {
			GameObject.Find ("EventSystem").GetComponent<GazeInputModule> ().cursor.SetActive (false);
		}

		// Tab moves focus between the username and password fields while the login panel is open.
		// If neither field has focus, nothing changes.
		if (Input.GetKeyDown (KeyCode.Tab) && PanelLogin.activeSelf == true) {
			if (GameObject.Find ("LogearPass").GetComponent<InputField> ().isFocused == true) {
				GameObject.Find ("LogearUsuario").GetComponent<InputField> ().ActivateInputField ();
			} else if (GameObject.Find ("LogearUsuario").GetComponent<InputField> ().isFocused == true) {
				GameObject.Find ("LogearPass").GetComponent<InputField> ().ActivateInputField ();
			}
		}

		// tiempo is never reset here, so one second after start the split VR view is switched off
		// and the alignment marker enabled. Setting activar to 1 keeps this from repeating.
		tiempo += Time.deltaTime;
		if (tiempo > 1 && activar == 0) {
			GameObject.Find ("CardboardMain").GetComponent<Cardboard>().VRModeEnabled= false;
			GameObject.Find ("CardboardMain").GetComponent<Cardboard>().EnableAlignmentMarker = true;
			activar = 1;
		}
		// Zoom changes the field of view by one degree per frame while the flag is 1, limited to
		// 30 to 100 degrees. The speed depends on frame rate: at 60 fps, zooming from 60 to 30
		// takes half a second.
		if (ZoomAu == 1 && Camera.main.fieldOfView > 30) {
			Camera.main.fieldOfView = Camera.main.fieldOfView - 1;
		}
		if (ZoomDi == 1 && Camera.main.fieldOfView < 100) {
			Camera.main.fieldOfView = Camera.main.fieldOfView + 1;
		}

		// Each held arrow turns the camera every frame while its button is interactable. The first
		// two arguments give the direction: (0,1) right, (0,-1) left, (-1,0) up and (1,0) down.
		if (MoveDerCam == 1 && GameObject.Find ("FlechaDer").GetComponent<Button> ().IsInteractable ()) {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().ChangeCameraRotation (0, 1, 1);
		}
		if (MoveIzqCam == 1 && GameObject.Find ("FlechaIzq").GetComponent<Button> ().IsInteractable ()) {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().ChangeCameraRotation (0, -1, 1);
		}
		if (MoveArrCam == 1 && GameObject.Find ("FlechaArr").GetComponent<Button> ().IsInteractable ()) {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().ChangeCameraRotation (-1, 0, 1);
		}
		if (MoveAbjCam == 1 && GameObject.Find ("FlechaAbj").GetComponent<Button> ().IsInteractable ()) {
			GameObject.Find ("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().ChangeCameraRotation (1, 0, 1);
		}

		//Abrir creado
		if (Obtener != null && obtenerDatos == 1 && Obtener.isDone) {

			// Runs once when the project list request finishes with obtenerDatos at 1. Setting
			// obtenerDatos to 3 at the end keeps it from running again. RegistrosProyectos row 0
			// holds project IDs and row 1 holds project names, index for index.
			PanelProyectosOnline.SetActive(true);
			ProyectosOnOff = 1;
			mascara.SetActive (true);
			numeroProyectos = RegistrosProyectos [0].Length;
			// The old buttons are destroyed before new ones are made, so reopening the list does
			// not duplicate entries. Destroy takes effect at the end of the frame.
			foreach (Transform child in PanelProyectosOnline.transform) {
				Destroy(child.gameObject);
			}
			// The loop stops one short of the last entry of row 0. IDs are appended only when new,
			// so IDSProyectos keeps first-seen order, and IconosIMG and LogosIMG are read by the
			// same index j.
			for (int i = 0;i < RegistrosProyectos [0].Length-1;i++) {
				if(IDSProyectos.Contains(RegistrosProyectos [0][i]) == false)
				{
					IDSProyectos.Add(RegistrosProyectos[0][i]);
				}

				GameObject Proyecto;
				// Each button is named "BP" + project name and labelled with that name.
				// AsignarPara receives the row index i, which matches the column used in
				// RegistrosProyectos.
				Proyecto = Instantiate (Boton);
				Proyecto.name = "BP" + RegistrosProyectos [1] [i];
				Proyecto.transform.SetParent(PanelProyectosOnline.transform);
				Proyecto.GetComponentInChildren<Text>().text= RegistrosProyectos[1][i];
				AsignarPara (i,Proyecto);
				// Finds the icon slot whose ID equals this project's ID. An icon texture of width
				// 8 is passed over and the button keeps its default image. The icon sprite uses a
				// fixed 256 by 256 rectangle, so icon textures are assumed to be at least that
				// large.
				for (int j = 0; j < IconosIMG.Count; j++) {
					if (RegistrosProyectos [0] [i] == IDSProyectos [j] &&IconosIMG[j].width != 8) {
						foreach (Transform child in Proyecto.transform) {
							if (child.name == "Pulsar") {
								child.GetComponent<Image>().sprite = Sprite.Create(IconosIMG[j], new Rect(0,0,256,256), new Vector2(0,0));
							}
							// A logo is applied only when LogosIMG already has an entry at j,
							// because logos download separately and the list may be shorter than
							// the icons.
							if (child.name == "Logo" && LogosIMG.Count > j) {
								child.GetComponent<Image>().sprite = Sprite.Create(LogosIMG[j], new Rect(0,0,LogosIMG[j].width,LogosIMG[j].height), new Vector2(0,0));
								child.GetComponent<Image>().color = new Color(255,255,255,255);
								// Scales the logo to fit in 130 by 75 while keeping its aspect
								// ratio, and anchors it at minus its own size. For 260x100 the
								// factor is 0.5, giving 130x50 at (-130,-50). For 200x200 the
								// factor 0.65 gives a height of 130, over 75, so the factor
								// becomes 0.375, giving 75x75 at (-75,-75). A logo already within
								// 130x75 keeps its current size.
								float PorcentajeTamaño = 0;
								if(LogosIMG[j].width > 130)
								{
									PorcentajeTamaño = 130/(float)LogosIMG[j].width;
									if(LogosIMG[j].height * PorcentajeTamaño > 75)
									{
										PorcentajeTamaño = 75/(float)LogosIMG[j].height;
										child.GetComponent<RectTransform>().sizeDelta = new Vector2(LogosIMG[j].width * PorcentajeTamaño,75);
										child.GetComponent<RectTransform>().anchoredPosition=new Vector2((-1)*(LogosIMG[j].width * PorcentajeTamaño),-75);
									}else{
									child.GetComponent<RectTransform>().sizeDelta = new Vector2(130,LogosIMG[j].height * PorcentajeTamaño);
									child.GetComponent<RectTransform>().anchoredPosition=new Vector2(-130,(-1)*(LogosIMG[j].height * PorcentajeTamaño));
									}
								}
								else if(LogosIMG[j].height > 75)
								{
									PorcentajeTamaño =75/(float)LogosIMG[j].height;
									child.GetComponent<RectTransform>().sizeDelta = new Vector2(LogosIMG[j].width * PorcentajeTamaño,75);
									child.GetComponent<RectTransform>().anchoredPosition=new Vector2((-1)*(LogosIMG[j].width * PorcentajeTamaño),-75);
								}
							}
						}

						break;
					}
				}
				// SetParent keeps the world transform by default, which can change local scale, so
				// the scale is set back to 1.
				Proyecto.transform.localScale = new Vector3(1,1,1);

				// Cells are square, (canvas width - 150) / 5 on each side. For example, a
				// 1280-wide canvas gives 226 by 226. The same value is set on every pass of the
				// loop.
				PanelProyectosOnline.GetComponent<GridLayoutGroup>().cellSize= new Vector2((GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width - 150)/5, (GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width - 150)/5); 
			}
			// Once the grid is built, icon and logo downloads start together if any project still
			// lacks an icon.
			if (PanelProyectosOnline.activeSelf && IconosIMG.Count < IDSProyectos.Count) {
				StartCoroutine (DescargarIconos ());
				StartCoroutine (DescargarLogos ());
			}
			if (PanelProyectosOnline.activeSelf) {
				// The list scrollbar is shown only when row 0 has more than six entries.
				if(RegistrosProyectos [0].Length > 6)
				{
					scrolls.SetActive(true);
				}else{
					scrolls.SetActive(false);
				}
			}
			obtenerDatos = 3;

		}
		//Termina Abrir creado
		//Subir y Exportar
		if (Guardar != null && guardarDatos == 0 && contarEstadoGuardado == 2 && Guardar.isDone) {
			// Runs after two delete rounds have finished (contarEstadoGuardado is 2). It counts
			// the child points of the current export scene into maxPuntos and saves with mode 0.
			// This block sits before the contarEstadoGuardado++ block, so setting guardarDatos to
			// 6 here stops that block from firing in the same frame.
			maxPuntos = 0;
			foreach (Transform child in Camera.main.GetComponent<NavegacionProyectos>().Escenas[ContarEscenasOnlineExp].transform) {
				maxPuntos++;
			}

			guardarDatos = 6;
			StartCoroutine (almacenarDatosOnline(0));
		}
		if (Guardar != null && guardarDatos == 6 && contarEstadoGuardado == 2 && Guardar.isDone) {
			// After the mode 0 save, the project table is fetched again. guardarDatos 3 then waits
			// for obtenerDatos to reach 5.
			obtenerDatos = 0;
			guardarDatos = 3;
			StartCoroutine (obtenerDatosOnline ());
		}
		if (obtenerDatos == 5 && guardarDatos == 3 && contarEstadoGuardado == 2){
			// The new project index is read from the second-to-last entry of the refreshed ID row.
			// contarEstadoGuardado goes back to 0 so the delete-and-save path above does not
			// repeat.
			IndiceProyectos = int.Parse(RegistrosProyectos[0][RegistrosProyectos[0].Length-2]);

			contarEstadoGuardado = 0;
			guardarDatos = 4;
			// l and m are shared across all children and l is not reset. If the first child's name
			// matches no entry in PuntosEscena, l ends at Count and later children are not
			// compared. So indicePunto is the first entry named like the scene's first child, or
			// stays unchanged. maxPuntos still counts every child.
			int l = 0;
			int m= 0;
			ContarPuntosOnlineExp = 0;
			maxPuntos = 0;
			foreach (Transform child in Camera.main.GetComponent<NavegacionProyectos>().Escenas[ContarEscenasOnlineExp].transform) {
				for (; l < PuntosEscena.Count && m == 0; l++) {
					if(child.name == PuntosEscena[l].nombre)
					{
						indicePunto = l;
						m = 1;
						break;
					}
				}
				maxPuntos++;
			}
			// Mode 1 stores the current scene, then ContarEscenasOnlineExp moves to the next
			// scene. guardarDatos 4 makes the following block refetch the data once this request
			// is done.
			StartCoroutine (almacenarDatosOnline(1));
			obtenerDatos = 0;
			ContarEscenasOnlineExp++;
		}
		// While guardarDatos is 0, each finished request raises contarEstadoGuardado and starts
		// the next delete round with that number. At 2, the block at the top of this section takes
		// over on the next completion.
		if (Guardar != null && guardarDatos == 0 && Guardar.isDone) {
			contarEstadoGuardado++;
			StartCoroutine (eliminarDatosOnline(contarEstadoGuardado));
		}
		// Export ends once every scene has been counted and the points of the last scene are
		// saved. guardarDatos -1 matches no block, so ExportarEscena runs once.
		if (Guardar != null && guardarDatos == 8 && ContarEscenasOnlineExp >= Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count && ContarPuntosOnlineExp >= maxPuntos) {
			guardarDatos = -1;
			ExportarEscena ();
		}
		if (obtenerDatos == 5 && guardarDatos == 7){
			// After the scene table is refetched, its second-to-last ID becomes IndiceEscenas.
			// guardarDatos 8 then saves points one per finished request.
			IndiceEscenas = int.Parse(RegistrosEscenas[0][RegistrosEscenas[0].Length-2]);
			obtenerDatos = 0;
			guardarDatos = 8;
		}
		// guardarDatos 5 moves on to the next scene only after all points of the current one are
		// counted. It does the same first-child lookup and mode 1 save as the earlier block.
		if (Guardar != null && guardarDatos == 5 && ContarPuntosOnlineExp >= maxPuntos) {

			if(Guardar.isDone)
			{
				int l = 0;
				int m = 0;
				ContarPuntosOnlineExp = 0;
				maxPuntos = 0;
				foreach (Transform child in Camera.main.GetComponent<NavegacionProyectos>().Escenas[ContarEscenasOnlineExp].transform) {
					for (; l < PuntosEscena.Count && m == 0; l++) {
						if(child.name == PuntosEscena[l].nombre)
						{
							indicePunto = l;
							m = 1;
							break;
						}
					}
					maxPuntos++;
				}
				StartCoroutine (almacenarDatosOnline(1));
				guardarDatos = 4;
				obtenerDatos = 0;
				ContarEscenasOnlineExp++;
			}
		} else if (Guardar != null && guardarDatos == 8 && Guardar.isDone) {
			// In point mode (8), each finished request raises the point counter by one and saves
			// the next point with mode 2. The completion check above compares this counter against
			// maxPuntos.
			ContarPuntosOnlineExp++;
			StartCoroutine (almacenarDatosOnline(2));
		}
		if (Guardar != null && guardarDatos == 4 && Guardar.isDone) {
			// After a scene save finishes, the tables are refetched. guardarDatos 7 waits for that
			// fetch to set obtenerDatos to 5.
			StartCoroutine(obtenerDatosOnline());
			guardarDatos = 7;
		}
		//Termina Exportar
		//Importar
		if (obtenerDatos == 2 && Descargar != null) {
			// Import proceeds one image request at a time. When the scene counter reaches
			// NumEscenasOnline, obtenerDatos 4 hands over to the block that builds the project.
			if (ContarEscenasOnline >= NumEscenasOnline) {
				obtenerDatos = 4;
			} else if (Descargar != null && Descargar.isDone && contarImagenes >= 6 && ContarEscenasOnline < NumEscenasOnline) {
				// This branch handles the sixth image of a scene (contarImagenes at 6 or more) and
				// advances to the next scene. The bar shows scenes done over total; the second of
				// four scenes gives 2/4 = 0.5.
				GameObject.Find ("ScrollbarCargarPro").GetComponent<Scrollbar> ().size = (float)(ContarEscenasOnline + 1)/NumEscenasOnline;
				// CargandoProyecto is split on '-', and only pieces 0, 2 and 4 are kept, with the
				// project and scene names placed between them. The text therefore needs at least
				// five dash-separated parts.
				string[] partesCarg = CargandoProyecto.Split ('-');
				GameObject.Find("TextoCarga").GetComponent<Text>().text =partesCarg[0] + " " + RegistrosProyectos [1] [SelProyecto] + " " + partesCarg[2] + " " + DesEscenaOnline[ContarEscenasOnline] + " " + partesCarg[4];
				// The downloaded image is copied into an RGB24 texture and encoded to JPG. It is
				// saved as (contarImagenes - 1).jpg, so the sixth image of a scene becomes 5.jpg.
				Texture2D IMGObtenida = new Texture2D (Descargar.texture.width, Descargar.texture.height, TextureFormat.RGB24, false);
				Descargar.LoadImageIntoTexture (IMGObtenida);
				// Files go under a fixed folder inside the shared Download directory when that
				// directory exists. Otherwise they go two levels above persistentDataPath. The
				// load code below reads from the same two places.
				if (Directory.Exists ("/storage/emulated/0/Download")) {
					if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software")) {
						Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software");
					}
					// Folders and the image are written only when DentroDeCarpeta accepts the
					// project and scene names. The project list file is updated either way.
					if (DentroDeCarpeta ("/storage/emulated/0/Download/DALTANO Software", RegistrosProyectos [1] [SelProyecto], DesEscenaOnline[ContarEscenasOnline])) {
						if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto])) {
							Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]);
						}
						if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline])) {
							Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline]);
						}
						File.WriteAllBytes ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline] + "/" + (contarImagenes-1).ToString () + ".jpg", IMGObtenida.EncodeToJPG ());
					}
					// Proyectos.txt holds comma-separated project names, and a name is appended
					// only if no entry matches it exactly. For example, "A,B" with project C
					// becomes "A,B,C", and with project A it is left unchanged.
					if(File.Exists ("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt"))
					{
						string textoArch = File.ReadAllText("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt");
						string[] proyectos = textoArch.Split(','); 
						int existe =0;
						for (int j = 0; j < proyectos.Length; j++) {
							if(proyectos[j]==RegistrosProyectos[1][SelProyecto])
							{
								existe = 1;
								break;
							}
						}
						if(existe == 0)
						{
							File.WriteAllText("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt", textoArch + "," + RegistrosProyectos [1] [SelProyecto]);
						}
					}else{
						File.WriteAllText("/storage/emulated/0/Download/DALTANO Software/Proyectos.txt", RegistrosProyectos [1] [SelProyecto]);
					}
					// The downloaded texture and its copy are destroyed at once, the request is
					// disposed, and garbage collection and asset unloading run, so texture memory
					// is released before the next image arrives.
					DestroyImmediate (Descargar.texture);
					DestroyImmediate (IMGObtenida);
					Descargar.Dispose ();
					System.GC.Collect ();
					Resources.UnloadUnusedAssets ();
				} else {
					if (DentroDeCarpeta (Application.persistentDataPath + "/../..", RegistrosProyectos [1] [SelProyecto], DesEscenaOnline[ContarEscenasOnline])) {
						if (!Directory.Exists (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto])) {
							Directory.CreateDirectory (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto]);
						}
						if (!Directory.Exists (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline])) {
							Directory.CreateDirectory (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline]);
						}
						File.WriteAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline] + "/" + (contarImagenes-1).ToString () + ".jpg", IMGObtenida.EncodeToJPG ());
					}
					if(File.Exists (Application.persistentDataPath + "/../../Proyectos.txt"))
					{
						string textoArch = File.ReadAllText(Application.persistentDataPath + "/../../Proyectos.txt");
						string[] proyectos = textoArch.Split(','); 
						int existe =0;
						for (int j = 0; j < proyectos.Length; j++) {
							if(proyectos[j]==RegistrosProyectos[1][SelProyecto])
							{
								existe = 1;
								break;
							}
						}
						if(existe == 0)
						{
							File.WriteAllText(Application.persistentDataPath + "/../../Proyectos.txt",textoArch + "," + RegistrosProyectos [1] [SelProyecto]);
						}
					}else{
						File.WriteAllText(Application.persistentDataPath + "/../../Proyectos.txt", RegistrosProyectos [1] [SelProyecto]);
					}
					DestroyImmediate (Descargar.texture);
					DestroyImmediate (IMGObtenida);
					Descargar.Dispose ();
					System.GC.Collect ();
					Resources.UnloadUnusedAssets ();
				}
				// Moves to the next scene and restarts its image count. Slots of DesEscenaOnline
				// past the last matching scene are null, so no request starts for them.
				// contarImagenes ends at 1 because the request just started is that scene's first
				// image.
				ContarEscenasOnline++;
				contarImagenes = 0;
				if(DesEscenaOnline[ContarEscenasOnline] != null)
				{
					StartCoroutine (obtenerImagenesOnline ());
				}
				contarImagenes++;
			} else if (Descargar != null && Descargar.isDone) {
				// obtenerDatos 3 stops this whole section while the next request is pending. It is
				// set back to 2 here only when six images have been counted.
				obtenerDatos = 3; 

				// The first completed request after setup is the logo. A texture of width 8 is not
				// used, and the logo is then hidden by the VerObtenerLogo check below.
				if (VerObtenerLogo == 1 && Descargar.texture.width != 8) {
					IMGLogo = Descargar.texture;
					Logo.GetComponent<Image> ().sprite = Sprite.Create (IMGLogo, new Rect (0, 0, IMGLogo.width, IMGLogo.height), new Vector2 (0, 0));
					VerObtenerLogo = 0;
				}else if(VerObtenerLogo == 0){
					// Images 1 to 5 of a scene are saved here as 0.jpg to 4.jpg. This branch does
					// not touch Proyectos.txt.
					Texture2D IMGObtenida = new Texture2D (Descargar.texture.width, Descargar.texture.height, TextureFormat.RGB24, false);
					Descargar.LoadImageIntoTexture (IMGObtenida);
					if (Directory.Exists ("/storage/emulated/0/Download")) {
						if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software")) {
							Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software");
						}
						if (DentroDeCarpeta ("/storage/emulated/0/Download/DALTANO Software", RegistrosProyectos [1] [SelProyecto], DesEscenaOnline[ContarEscenasOnline])) {
							if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto])) {
								Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]);
							}
							if (!Directory.Exists ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline])) {
								Directory.CreateDirectory ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline]);
							}
							File.WriteAllBytes ("/storage/emulated/0/Download/DALTANO Software/"+RegistrosProyectos [1] [SelProyecto]+"/"+DesEscenaOnline[ContarEscenasOnline] + "/" + (contarImagenes-1).ToString () + ".jpg", IMGObtenida.EncodeToJPG ());
						}
						DestroyImmediate (Descargar.texture);
						DestroyImmediate (IMGObtenida);
						Descargar.Dispose ();
						System.GC.Collect ();
						Resources.UnloadUnusedAssets ();
					} else {
						if (DentroDeCarpeta (Application.persistentDataPath + "/../..", RegistrosProyectos [1] [SelProyecto], DesEscenaOnline[ContarEscenasOnline])) {
							if (!Directory.Exists (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto])) {
								Directory.CreateDirectory (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto]);
							}
							if (!Directory.Exists (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline])) {
								Directory.CreateDirectory (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline]);
							}
							File.WriteAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + DesEscenaOnline[ContarEscenasOnline] + "/" + (contarImagenes-1).ToString () + ".jpg", IMGObtenida.EncodeToJPG ());
						}
						DestroyImmediate (Descargar.texture);
						DestroyImmediate (IMGObtenida);
						Descargar.Dispose ();
						System.GC.Collect ();
						Resources.UnloadUnusedAssets ();
					}
				}
				if (VerObtenerLogo == 1) {
					Logo.SetActive (false);
					VerObtenerLogo = 0;
				}
				// Per-scene bar: after the logo, contarImagenes is 0 and the bar shows 1/6. After
				// the fifth image it shows 6/6, contarImagenes becomes 6, and obtenerDatos 2 sends
				// the next completion to the scene branch above.
				GameObject.Find ("ScrollbarCargarEsc").GetComponent<Scrollbar> ().size = (float)(contarImagenes + 1)/6;
				if (contarImagenes != 6) {
					StartCoroutine (obtenerImagenesOnline ());
				}
				contarImagenes++;
				if (contarImagenes == 6) {
					obtenerDatos = 2;
				}
			}
		}
		if (obtenerDatos == 2 && Descargar == null) {
			// Setup before any request exists: collects the names (row 1) of scenes whose project
			// ID (row 2) equals the selected project's ID, packed from slot 0. NumEscenasOnline
			// counts them. DesEscenaOnline is sized to the whole row, so slots past the matches
			// stay null.
			DesEscenaOnline = new string[RegistrosEscenas [2].Length];
			for (int i = 0; i < RegistrosEscenas [0].Length - 1; i++) {
				if (RegistrosProyectos [0] [SelProyecto] == RegistrosEscenas [2] [i]) {
					DesEscenaOnline [NumEscenasOnline] = RegistrosEscenas [1] [i];
					NumEscenasOnline++;
				}
			}
			string[] partesCarg = CargandoProyecto.Split ('-');
			GameObject.Find("TextoCarga").GetComponent<Text>().text =partesCarg[0] + " " + RegistrosProyectos [1] [SelProyecto] + " " + partesCarg[2] + " " + DesEscenaOnline[0] + " " + partesCarg[4];
			contarImagenes = 0;
			// The logo request is made first, with VerObtenerLogo at 1, so the first completion
			// above is handled as the logo and not as a scene image.
			StartCoroutine (obtenerLogoOnline());
			VerObtenerLogo = 1;
		}
		if (obtenerDatos == 4) {
			// Builds the imported project once all images are on disk. It resets the navigation
			// position, shows the project name and swaps the online panels for the main menu.
			Camera.main.GetComponent<NavegacionProyectos> ().PosEscenas = 0;
			Camera.main.GetComponent<NavegacionProyectos> ().NombreProyecto.SetActive (true);
			Camera.main.GetComponent<NavegacionProyectos> ().NombreProyecto.GetComponent<InputField> ().text = RegistrosProyectos [1] [SelProyecto];
			PanelMenu.SetActive (true);
			PanelExpImp.SetActive (false);
			Buscador.SetActive (false);
			PanelProyectosOnline.SetActive (false);
			scrolls.SetActive (false);
			mascara.SetActive (false);
			if (Logo.GetComponent<Image> ().sprite != null) {
				Logo.SetActive (true);
			}
			// GameObject.Find returns only active objects, so the project creation controls are
			// hidden only if they are currently visible.
			if (GameObject.Find ("InputNombreP")) {
				GameObject.Find ("InputNombreP").SetActive (false);
				GameObject.Find ("Abrir").SetActive (false);
				GameObject.Find ("Nuevo").SetActive (false);
			}
			// The arrays are sized to the full table row, but matching scenes are packed from
			// index 0 (m counts them). The remaining slots stay null and are skipped below.
			string[] rutas = new string[RegistrosEscenas[0].Length];
			string[] id = new string[RegistrosEscenas[0].Length];
			string[] rotaciones = new string[RegistrosEscenas[0].Length];
			int l = 0;
			int m = 0;
			for (; l < RegistrosEscenas [0].Length-1; l++) {
				if (RegistrosProyectos [0] [SelProyecto] == RegistrosEscenas [2] [l]) {
					rotaciones[m] = RegistrosEscenas [3] [l];
					rutas [m] = RegistrosEscenas [1] [l];
					id [m] = RegistrosEscenas [0] [l];
					m++;
				}
			}
			GameObject[] escenaCargada = new GameObject[rutas.Length];
			// ImagenPrimera is allocated once with 2x2 placeholders. LoadImage later resizes each
			// one to the decoded image.
			if (ImagenPrimera == null) {
				ImagenPrimera = new Texture2D[escenaCargada.Length];
				for (int i = 0; i < ImagenPrimera.Length; i++) {
					ImagenPrimera [i] = new Texture2D (2, 2);
				}
			}

			int p = 0;
			int posMenu = 0;
			// The loop stops one short of the array length and skips null slots. Each real scene
			// gets an empty GameObject named by its route, an entry in Escenas and Rotacion, and a
			// menu button "BM" + route.
			for (; p < rutas.Length-1; p++) {
				if (rutas [p] != null) {
					escenaCargada [p] = new GameObject (rutas [p]);
					Camera.main.GetComponent<NavegacionProyectos> ().Escenas.Add (escenaCargada [p]);
					Camera.main.GetComponent<NavegacionProyectos> ().Rotacion.Add (rotaciones [p]);
					PanelMenuEscenas.SetActive (true);
					GameObject BotonESc;
					BotonESc = Instantiate (Boton3);
					BotonESc.name = "BM" + rutas [p];
					BotonESc.transform.SetParent (PanelMenuEscenas.transform);
					BotonESc.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					BotonESc.GetComponentInChildren<Text> ().text = string.Empty;
					// indice is a fresh local on each pass, so each button's lambda captures its
					// own menu position. Capturing posMenu directly would give every button its
					// final value.
					int indice = posMenu;
					BotonESc.GetComponent<Button>().onClick.AddListener(()=>{ CargarEntorno(string.Empty,indice);});
					PanelMenuEscenas.SetActive (false);
					Camera.main.GetComponent<NavegacionProyectos> ().PosEscenas = p;
					posMenu++;

					if (Directory.Exists ("/storage/emulated/0/Download")) {
						// 0.jpg of each scene is read as its menu thumbnail. It is applied to the
						// buttons later, by the timed pass at the top of Update.
						ImagenPrimera [p].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/0.jpg"));
					} else {
						ImagenPrimera [p].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/0.jpg"));
					}

					BotonESc.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,180);

					// Only the first scene loads all six images and becomes the skybox. The other
					// scenes stay inactive. Slot 0 reuses the thumbnail texture object, so
					// thumbnail and skybox share it.
					if (p == 0) {
						Texture2D[] TodasImagenes;
						TodasImagenes = new Texture2D[6];
						TodasImagenes [0] = new Texture2D (2, 2);
						TodasImagenes [1] = new Texture2D (2, 2);
						TodasImagenes [2] = new Texture2D (2, 2);
						TodasImagenes [3] = new Texture2D (2, 2);
						TodasImagenes [4] = new Texture2D (2, 2);
						TodasImagenes [5] = new Texture2D (2, 2);
						TodasImagenes [0] = ImagenPrimera [p];
						if (Directory.Exists ("/storage/emulated/0/Download")) {
							TodasImagenes [1].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/1.jpg"));
							TodasImagenes [2].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/2.jpg"));
							TodasImagenes [3].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/3.jpg"));
							TodasImagenes [4].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/4.jpg"));
							TodasImagenes [5].LoadImage (File.ReadAllBytes ("/storage/emulated/0/Download/DALTANO Software/" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/5.jpg"));
						} else {
							TodasImagenes [1].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/1.jpg"));
							TodasImagenes [2].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/2.jpg"));
							TodasImagenes [3].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/3.jpg"));
							TodasImagenes [4].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/4.jpg"));
							TodasImagenes [5].LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/../../" + RegistrosProyectos [1] [SelProyecto] + "/" + escenaCargada [p].name + "/5.jpg"));
						}
						// Each face is set to Repeat wrap mode before the set is added to
						// CubeMaps.
						TodasImagenes [0].wrapMode = TextureWrapMode.Repeat;
						TodasImagenes [1].wrapMode = TextureWrapMode.Repeat;
						TodasImagenes [2].wrapMode = TextureWrapMode.Repeat;
						TodasImagenes [3].wrapMode = TextureWrapMode.Repeat;
						TodasImagenes [4].wrapMode = TextureWrapMode.Repeat;
						TodasImagenes [5].wrapMode = TextureWrapMode.Repeat;

						CubeMaps.Add (TodasImagenes);

						SelEscena = BotonESc;

						// File numbers map to skybox faces as follows: 4 front, 0 back, 5 left, 3
						// right, 2 up, 1 down. Changing the save order of the downloads would
						// change which image lands on which face.
						MatCub.SetTexture ("_FrontTex", CubeMaps [0] [4]);
						MatCub.SetTexture ("_BackTex", CubeMaps [0] [0]);
						MatCub.SetTexture ("_LeftTex", CubeMaps [0] [5]);
						MatCub.SetTexture ("_RightTex", CubeMaps [0] [3]);
						MatCub.SetTexture ("_UpTex", CubeMaps [0] [2]);
						MatCub.SetTexture ("_DownTex", CubeMaps [0] [1]);
						RenderSettings.skybox = MatCub;

						escenaCargada [p].SetActive (true);

						// Rotacion holds "x,y,z". It is parsed with the invariant culture so '.'
						// is the decimal separator whatever the device locale, and the result is
						// passed to Mirar to set the starting view.
						string[] rotar = Camera.main.GetComponent<NavegacionProyectos> ().Rotacion [p].Split (',');
						GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().Mirar(float.Parse(rotar[0], CultureInfo.InvariantCulture),float.Parse(rotar[1], CultureInfo.InvariantCulture),float.Parse(rotar[2], CultureInfo.InvariantCulture));
					} else {
						escenaCargada [p].SetActive (false);
					}
					// Hot spots are the rows whose column 13 equals this scene's ID. The icon is
					// chosen by the action name in column 9: Información uses 4, Cambiar entorno
					// 3, Ir a otra habitacion 1, Link 2 and Abrir Archivo 0. Any other name keeps
					// the prefab's texture. Columns 2 to 5 hold RGBA and 6 to 8 the position.
					for (int i = 0; i < RegistrosPuntosCalientes [0].Length; i++) {
						if (id [p] == RegistrosPuntosCalientes [13] [i]) {
							GameObject esfera = null;
							esfera = Instantiate (Esferas);
							if (RegistrosPuntosCalientes [9] [i] == "Información") {
								esfera.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [4];
							}
							if (RegistrosPuntosCalientes [9] [i] == "Cambiar entorno") {
								esfera.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [3];
							}
							if (RegistrosPuntosCalientes [9] [i] == "Ir a otra habitacion") {
								esfera.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [1];
							}
							if (RegistrosPuntosCalientes [9] [i] == "Link") {
								esfera.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [2];
							}
							if (RegistrosPuntosCalientes [9] [i] == "Abrir Archivo") {
								esfera.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [0];
							}
							esfera.transform.SetParent (escenaCargada [p].transform);
							esfera.name = RegistrosPuntosCalientes [1] [i];
							esfera.GetComponent<MeshRenderer> ().materials [0].color = new Color (float.Parse (RegistrosPuntosCalientes [2] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [3] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [4] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [5] [i], CultureInfo.InvariantCulture));
							esfera.transform.position = new Vector3 (float.Parse (RegistrosPuntosCalientes [6] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [7] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [8] [i], CultureInfo.InvariantCulture));
							esfera.transform.LookAt (Camera.main.transform);
							// The same row is copied into a PuntosCaliente. Columns 14 to 16 hold
							// the title position and 29 to 31 the description position. Columns 17
							// to 22 hold the title's visibility flag, font, size and RGB, and 23
							// to 28 the same for the description. The scene route links the point
							// back to its parent object.
							PuntosCaliente PuntoAlmacenado=new PuntosCaliente();
							PuntoAlmacenado.color = new Color(float.Parse (RegistrosPuntosCalientes [2] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [3] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [4] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [5] [i], CultureInfo.InvariantCulture));
							PuntoAlmacenado.Accion = new TipoAccion();
							PuntoAlmacenado.id = int.Parse(RegistrosPuntosCalientes[0][i]);
							PuntoAlmacenado.Accion.nombre = RegistrosPuntosCalientes[9][i];
							PuntoAlmacenado.Accion.ruta = RegistrosPuntosCalientes[10][i];
							PuntoAlmacenado.titulo = RegistrosPuntosCalientes[11][i];
							PuntoAlmacenado.descripcion = RegistrosPuntosCalientes [12] [i];
							PuntoAlmacenado.Posx = float.Parse (RegistrosPuntosCalientes [14] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.Posy = float.Parse (RegistrosPuntosCalientes [15] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.Posz = float.Parse (RegistrosPuntosCalientes [16] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.VisualizarNombre = int.Parse(RegistrosPuntosCalientes [17] [i]);
							PuntoAlmacenado.fuenteNombre = RegistrosPuntosCalientes [18] [i];
							PuntoAlmacenado.tamanoFuente = int.Parse(RegistrosPuntosCalientes [19] [i]);
							PuntoAlmacenado.ColorRNombre = float.Parse(RegistrosPuntosCalientes [20] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.ColorGNombre = float.Parse(RegistrosPuntosCalientes [21] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.ColorBNombre = float.Parse(RegistrosPuntosCalientes [22] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.VisualizarDescrip = int.Parse(RegistrosPuntosCalientes [23] [i]);
							PuntoAlmacenado.fuenteDescripcion = RegistrosPuntosCalientes [24] [i];
							PuntoAlmacenado.tamanoDescripcion = int.Parse(RegistrosPuntosCalientes [25] [i]);
							PuntoAlmacenado.ColorRDescrip = float.Parse(RegistrosPuntosCalientes [26] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.ColorGDescrip = float.Parse(RegistrosPuntosCalientes [27] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.ColorBDescrip = float.Parse(RegistrosPuntosCalientes [28] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.PosxD = float.Parse (RegistrosPuntosCalientes [29] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.PosyD = float.Parse (RegistrosPuntosCalientes [30] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.PoszD = float.Parse (RegistrosPuntosCalientes [31] [i], CultureInfo.InvariantCulture);
							PuntoAlmacenado.escena = rutas [p];
							PuntoAlmacenado.Posicion = new Vector3 (float.Parse (RegistrosPuntosCalientes [6] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [7] [i], CultureInfo.InvariantCulture), float.Parse (RegistrosPuntosCalientes [8] [i], CultureInfo.InvariantCulture));
							PuntoAlmacenado.nombre = RegistrosPuntosCalientes [1] [i];
							PuntosEscena.Add (PuntoAlmacenado);
							NumPuntos++;
						}
					}
				}
			}
			// Import finishes here: the progress panel and banner are hidden and ExportarEscena
			// runs. obtenerDatos returns to 0 and imagenPrimeraCargada 1 starts the thumbnail
			// pass.
			PanelProgresoCarga.SetActive(false);
			ExportarEscena ();
			if (GameObject.Find ("InputNombreProyecto")) {
				GameObject.Find ("InputNombreProyecto").SetActive (false);
			}
			bannerView.Hide();
			obtenerDatos = 0;
			imagenPrimeraCargada = 1;
		} 
		//Termina Importar
		//Apuntado y sacar info
		if(Input.GetButton("Fire1")) {
			// Holding the button while the import/export panel is open, not over the about area
			// and not loading shows the project list. Its scrollbar appears only with more than
			// six entries.
			if (PanelExpImp.activeSelf == true && CursorAcercaDe == 0 && PanelProgresoCarga.activeSelf==false) {
				if(RegistrosProyectos [0].Length > 6)
				{
					scrolls.SetActive(true);
				}else{
					scrolls.SetActive(false);
				}
				PanelAcercaDe.SetActive(false);
				PanelProyectosOnline.SetActive(true);
				PanelProyectosOnline.transform.parent.gameObject.SetActive(true);
			}
			// Mouse look sensitivity is 7 while the button is held and 0 otherwise, so the view
			// turns only while dragging.
			GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeMouseSensitivity(7,7);
			Ray raya;
			raya = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] rayManyHits;
			// Every collider within 1000 units along the pointer ray is checked, except ones named
			// "Pieza". A hit is matched to a point by name and by the name of its parent scene.
			// GameObject.Find returns only one active object for that name.
			rayManyHits = Physics.RaycastAll(raya,1000);
			int archivoAbierto = 0;
			for (int ia = 0; ia < rayManyHits.Length; ia++)
			{
				if(rayManyHits[ia].collider.name != "Pieza")
				{
					if(Input.GetButton("Fire1")) {
						PuntoSel = rayManyHits[ia].collider.name;
						for (int j = 0; j < PuntosEscena.Count; j++) {
							if(PuntosEscena[j].nombre == PuntoSel && PuntosEscena[j].escena == GameObject.Find(PuntoSel).transform.parent.name){
								if(PuntosEscena[j].Accion.nombre == "Cambiar entorno")
								{
									// The target scene index is the first scene whose name equals
									// the action route. If none matches, i equals Escenas.Count.
									// The lambda captures this block's own i, which no longer
									// changes after the loop.
									int i = 0;
									for (; i < Camera.main.GetComponent<NavegacionProyectos> ().Escenas.Count; i++) {
										if (Camera.main.GetComponent<NavegacionProyectos> ().Escenas [i].name == PuntosEscena [j].Accion.ruta) {
											break;
										}
									}
									// With neither title nor description shown, the scene change
									// happens at once. Otherwise the action button is shown and
									// wired to make the change when pressed.
									if(PuntosEscena[j].VisualizarNombre == 0 && PuntosEscena[j].VisualizarDescrip == 0)
									{
										CargarEntorno (string.Empty, i);
									} else if(PuntosEscena[j].VisualizarNombre == 1 || PuntosEscena[j].VisualizarDescrip == 1)
									{
										ObjetoAccion.SetActive(true);
										// RemoveAllListeners clears listeners added from script,
										// so earlier clicks do not stack extra handlers on the
										// button.
										ObjetoAccion.GetComponent<Button>().onClick.RemoveAllListeners();
										ObjetoAccion.GetComponent<Button>().onClick.AddListener(()=>{CargarEntorno(string.Empty, i);});
									}
								}else if(PuntosEscena[j].Accion.nombre == "Ir a otra habitacion"){
									int i = 0;
									for (; i < Camera.main.GetComponent<NavegacionProyectos> ().Escenas.Count; i++) {
										if (Camera.main.GetComponent<NavegacionProyectos> ().Escenas [i].name == PuntosEscena [j].Accion.ruta) {
											break;
										}
									}
									if(PuntosEscena[j].VisualizarNombre == 0 && PuntosEscena[j].VisualizarDescrip == 0)
									{
										CargarEntorno (string.Empty, i);
									} else if(PuntosEscena[j].VisualizarNombre == 1 || PuntosEscena[j].VisualizarDescrip == 1)
									{
										ObjetoAccion.SetActive(true);
										ObjetoAccion.GetComponent<Button>().onClick.RemoveAllListeners();
										ObjetoAccion.GetComponent<Button>().onClick.AddListener(()=>{CargarEntorno(string.Empty, i);});
									}
								}else if(PuntosEscena[j].Accion.nombre == "Link"){
									ObjetoAccion.SetActive(true);
									ObjetoAccion.GetComponent<Button>().onClick.RemoveAllListeners();
									AsignarAccion(GameObject.Find(PuntoSel),ObjetoAccion);
								}else if(PuntosEscena[j].Accion.nombre == "Abrir Archivo"){
									ObjetoAccion.SetActive(true);
									ObjetoAccion.GetComponent<Button>().onClick.RemoveAllListeners();
									AsignarAccion(GameObject.Find(PuntoSel),ObjetoAccion);
								}else if(PuntosEscena[j].Accion.nombre == "Información"){
									ObjetoAccion.SetActive(false);									
								}
								// Label boxes scale with font size. For size 14, the title is 161
								// by 30.1 at (0,0) and the description 161 by 100.1 at (0,-66).
								// For size 20, the title is 230 by 43 at (36,6) and the
								// description 230 by 143 at (36,-87.6).
								ObjetoDescripcion.GetComponentInChildren<Text>().fontSize = PuntosEscena[j].tamanoDescripcion;
								ObjetoTitulo.GetComponentInChildren<Text>().fontSize = PuntosEscena[j].tamanoFuente;
								ObjetoTitulo.GetComponent<RectTransform>().sizeDelta = new Vector2((float)(ObjetoTitulo.GetComponentInChildren<Text>().fontSize*11.5),((float)(ObjetoTitulo.GetComponentInChildren<Text>().fontSize*2.15)));
								ObjetoTitulo.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)((ObjetoTitulo.GetComponentInChildren<Text>().fontSize -14)*6),(float)(ObjetoTitulo.GetComponentInChildren<Text>().fontSize -14));
								ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta = new Vector2((float)(ObjetoDescripcion.GetComponentInChildren<Text>().fontSize*11.5),((float)(ObjetoDescripcion.GetComponentInChildren<Text>().fontSize*7.15)));
								ObjetoDescripcion.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)((ObjetoDescripcion.GetComponentInChildren<Text>().fontSize -14)*6),((float)((ObjetoDescripcion.GetComponentInChildren<Text>().fontSize -14)*-3.6)-66));
								// The action button starts just below the description box. The
								// label checks below may move it again.
								ObjetoAccion.GetComponent<RectTransform>().anchoredPosition = new Vector2(ObjetoDescripcion.GetComponent<RectTransform>().anchoredPosition.x, ObjetoDescripcion.GetComponent<RectTransform>().anchoredPosition.y - ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta.y);
								// Font names map to Fuentes by index: Arial 0, Comic 1, Segoe 2,
								// Stencil 3, Times 4. Any other name leaves the current font in
								// place.
								if (PuntosEscena [j].fuenteNombre == "Arial") {
									ObjetoTitulo.GetComponentInChildren<Text>().font = Fuentes[0];
								}
								if (PuntosEscena [j].fuenteNombre == "Comic") {
									ObjetoTitulo.GetComponentInChildren<Text>().font = Fuentes[1];
								}
								if (PuntosEscena [j].fuenteNombre == "Segoe") {
									ObjetoTitulo.GetComponentInChildren<Text>().font = Fuentes[2];
								}

								if (PuntosEscena [j].fuenteNombre == "Stencil") {
									ObjetoTitulo.GetComponentInChildren<Text>().font = Fuentes[3];
								}
								if (PuntosEscena [j].fuenteNombre == "Times") {
									ObjetoTitulo.GetComponentInChildren<Text>().font = Fuentes[4];
								}
								if (PuntosEscena [j].fuenteDescripcion == "Arial") {
									ObjetoDescripcion.GetComponentInChildren<Text>().font = Fuentes[0];
								}
								if (PuntosEscena [j].fuenteDescripcion == "Comic") {
									ObjetoDescripcion.GetComponentInChildren<Text>().font = Fuentes[1];
								}
								if (PuntosEscena [j].fuenteDescripcion == "Segoe") {
									ObjetoDescripcion.GetComponentInChildren<Text>().font = Fuentes[2];
								}
								if (PuntosEscena [j].fuenteDescripcion == "Stencil") {
									ObjetoDescripcion.GetComponentInChildren<Text>().font = Fuentes[3];
								}
								if (PuntosEscena [j].fuenteDescripcion == "Times") {
									ObjetoDescripcion.GetComponentInChildren<Text>().font = Fuentes[4];
								}
								// selAccion records which label the action button follows. The
								// description is checked second, so it wins when both labels are
								// shown.
								int selAccion = 0;
								if (PuntosEscena [j].VisualizarNombre == 1) {
									ObjetoTitulo.SetActive (true);
									// The button sits under the title: y = title y / 2 - h / 2 - h
									// / 4. With the size 14 title this is 0 - 15.05 - 7.525 =
									// -22.575. The button also takes the title's size.
									ObjetoAccion.GetComponent<RectTransform>().anchoredPosition = new Vector2(ObjetoTitulo.GetComponent<RectTransform>().anchoredPosition.x,((ObjetoTitulo.GetComponent<RectTransform>().anchoredPosition.y/2)-(ObjetoTitulo.GetComponent<RectTransform>().sizeDelta.y/2))-(ObjetoTitulo.GetComponent<RectTransform>().sizeDelta.y/4));
									ObjetoAccion.GetComponentInChildren<Text>().text = "Ir";
									ObjetoAccion.GetComponent<RectTransform>().sizeDelta = new Vector2(ObjetoTitulo.GetComponent<RectTransform>().sizeDelta.x,ObjetoTitulo.GetComponent<RectTransform>().sizeDelta.y);
									selAccion = 1;
								} else if (PuntosEscena [j].VisualizarNombre != 1) {
									ObjetoTitulo.SetActive (false);
								}
								if (PuntosEscena [j].VisualizarDescrip == 1) {
									ObjetoDescripcion.SetActive (true);
									ObjetoAccion.GetComponent<RectTransform>().anchoredPosition = new Vector2(ObjetoDescripcion.GetComponent<RectTransform>().anchoredPosition.x,((ObjetoDescripcion.GetComponent<RectTransform>().anchoredPosition.y/2)-(ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta.y/2))-(ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta.y/4));
									ObjetoAccion.GetComponentInChildren<Text>().text = "Ir";
									ObjetoAccion.GetComponent<RectTransform>().sizeDelta = new Vector2(ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta.x,ObjetoDescripcion.GetComponent<RectTransform>().sizeDelta.y);
									selAccion = 2;
								} else if (PuntosEscena [j].VisualizarDescrip != 1) {
									ObjetoDescripcion.SetActive (false);
								}
								ObjetoTitulo.GetComponentInChildren<Text>().color = new Color(PuntosEscena [j].ColorRNombre, PuntosEscena [j].ColorGNombre, PuntosEscena [j].ColorBNombre);
								ObjetoDescripcion.GetComponentInChildren<Text>().color = new Color(PuntosEscena [j].ColorRDescrip, PuntosEscena [j].ColorGDescrip, PuntosEscena [j].ColorBDescrip);
								// Labels are placed at the stored world positions, and then the
								// button is moved to the chosen label.
								ObjetoTitulo.transform.position = new Vector3(PuntosEscena [j].Posx,PuntosEscena [j].Posy,PuntosEscena [j].Posz);
								ObjetoDescripcion.transform.position = new Vector3(PuntosEscena [j].PosxD,PuntosEscena [j].PosyD,PuntosEscena [j].PoszD);
								ObjetoDescripcion.GetComponentInChildren<Text>().text=PuntosEscena[j].descripcion;
								ObjetoTitulo.GetComponentInChildren<Text>().text=PuntosEscena[j].titulo;
								archivoAbierto = 1;
								if (selAccion == 1) {
									// Translate moves in the button's own space, 6 units down
									// below the title or 10 below the description.
									ObjetoAccion.transform.position = new Vector3(ObjetoTitulo.transform.position.x,ObjetoTitulo.transform.position.y,ObjetoTitulo.transform.position.z);
									ObjetoAccion.transform.Translate (Vector3.down * 6);
								}
								if (selAccion == 2) {
									ObjetoAccion.transform.position = new Vector3(ObjetoDescripcion.transform.position.x,ObjetoDescripcion.transform.position.y,ObjetoDescripcion.transform.position.z);
									ObjetoAccion.transform.Translate (Vector3.down * 10);
								}
							}
						}
					}
					// After LookAt points each object's forward axis at the camera, x is zeroed
					// and y turned a further 180 degrees. The label texts are then set back to
					// zero local rotation.
					ObjetoDescripcion.transform.LookAt (Camera.main.transform);
					ObjetoTitulo.transform.LookAt (Camera.main.transform);
					ObjetoAccion.transform.LookAt (Camera.main.transform);
					ObjetoDescripcion.transform.localEulerAngles = new Vector3 (0f, 180f + ObjetoDescripcion.transform.localEulerAngles.y, ObjetoDescripcion.transform.localEulerAngles.z);
					ObjetoTitulo.transform.localEulerAngles = new Vector3 (0f, 180f + ObjetoTitulo.transform.localEulerAngles.y, ObjetoTitulo.transform.localEulerAngles.z);
					ObjetoAccion.transform.localEulerAngles = new Vector3 (0f, 180f + ObjetoAccion.transform.localEulerAngles.y, ObjetoAccion.transform.localEulerAngles.z);

					ObjetoTitulo.GetComponentInChildren<Text>().transform.localEulerAngles = new Vector3 (0,0,0);
					ObjetoDescripcion.GetComponentInChildren<Text>().transform.localEulerAngles = new Vector3 (0,0,0);
				}
			}
			// If a click matches no point, the labels are hidden when verFueraEtiqueta is 0 and
			// EtiquetaPlano is active. When a point matched, the labels are shown again from its
			// flags, and an Información point never shows the action button.
			if (verFueraEtiqueta == 0 && EtiquetaPlano.activeSelf == true && archivoAbierto == 0) {
				ObjetoDescripcion.SetActive (false);
				ObjetoTitulo.SetActive (false);
				ObjetoAccion.SetActive (false);
			} else if (verFueraEtiqueta == 0 && archivoAbierto == 1) {
				for (int i = 0; i < PuntosEscena.Count; i++) {
					if (PuntosEscena [i].nombre == PuntoSel && PuntosEscena [i].escena == GameObject.Find (PuntoSel).transform.parent.name) {
						if (PuntosEscena [i].VisualizarDescrip == 1) {
							ObjetoDescripcion.SetActive (true);
						}
						if (PuntosEscena [i].VisualizarNombre == 1) {
							ObjetoTitulo.SetActive (true);
						}
						if (PuntosEscena [i].VisualizarDescrip == 1 || PuntosEscena [i].VisualizarNombre == 1) {
							if(PuntosEscena [i].Accion.nombre != "Información")
							{
								ObjetoAccion.SetActive (true);
							}
						}
					}
				}
			}
		}else {
			// When the button is not held, a single ray finds the hovered object. encontrado is 1
			// only when that object is a direct child of the current scene object SelEscena.
			GameObject.Find("FPSController").GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().ChangeMouseSensitivity(0,0);
			Ray raya;
			RaycastHit rayHit;
			raya = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(raya,out rayHit,1000))
			{
				PuntoSel = rayHit.collider.name;
				int f = 0;
				int encontrado = 0;
				if (SelEscena != null) {
					foreach (Transform child in SelEscena.transform) {
						if (rayHit.collider.name == child.name) {
							encontrado = 1;
							break;
						}
					}
				}
				if (encontrado == 1) {
					string materialEsf = rayHit.collider.GetComponent<MeshRenderer> ().materials [0].mainTexture.name;
					Golpeado = rayHit.collider.gameObject;//cachar el objeto golpeado anteriormente y siendo sustituido o ya no estando
					f = 4;
					for (; f < Iconos.Length; f++) {
						if (materialEsf == Iconos[f].name) {
							rayHit.collider.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [f];
						}
					}
				}
				// When the ray hits something other than a scene point, the texture of the last
				// hovered point is compared with the first four icons.
				if (encontrado == 0 && Golpeado != null) {
					string materialEsf = Golpeado.GetComponent<MeshRenderer> ().materials [0].mainTexture.name;
					f = 0;
					for (; f < 4; f++) {
						if (materialEsf == Iconos[f].name) {
							Golpeado.GetComponent<MeshRenderer> ().materials [0].mainTexture = Iconos [f];
						}
					}
				}
			}
		}
		//Termina apuntado y sacar info

		//Monstrar lugar de esfera temporal
		if (EsferasAux != null && !Input.GetButtonDown ("Fire1")) {
			// While a temporary sphere exists and the button was not just pressed, it follows the
			// pointer's hit point. It does not move onto a point of the current scene, or of "New
			// Game Object", the default name Unity gives an unnamed new GameObject, when no scene
			// is selected.
			Ray raya;
			RaycastHit rayHit;
			raya = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (raya, out rayHit, 1000)) {
				int encon = 0;
				if (SelEscena != null) {
					foreach (Transform child in SelEscena.transform) {
						if (rayHit.collider.name == child.name) {
							encon = 1;
							break;
						}
					}
				} else {
					foreach (Transform child in GameObject.Find ("New Game Object").transform) {
						if (rayHit.collider.name == child.name) {
							encon = 1;
							break;
						}
					}
				}
				if (encon == 0) {
					EsferasAux.transform.position = rayHit.point;
				}
			}
		}
		}

	/// <summary>
	/// Resolves the base folder, base/project and base/project/scene with Path.GetFullPath, which
	/// collapses "." and ".." segments. It returns true only when both deeper paths begin with the
	/// base. For base "/x/Dir", project "A" and scene "B", the result is true. Project "../Dir2"
	/// resolves to "/x/Dir2/" and the result is false.
	/// </summary>
	private static bool DentroDeCarpeta (string carpetaBase, string proyecto, string escena) {
		// Trailing separators are trimmed and exactly one is added, so "/x/Dir2/" is not taken as
		// lying inside "/x/Dir/".
		string raiz = Path.GetFullPath (carpetaBase).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string rutaProyecto = Path.GetFullPath (carpetaBase + "/" + proyecto).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string rutaEscena = Path.GetFullPath (carpetaBase + "/" + proyecto + "/" + escena).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		// The comparison is ordinal, so it is case-sensitive and does not depend on culture.
		return rutaProyecto.StartsWith (raiz, StringComparison.Ordinal) && rutaEscena.StartsWith (raiz, StringComparison.Ordinal);
	}
}
