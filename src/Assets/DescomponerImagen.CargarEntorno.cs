/*
 * Loads a saved virtual-tour project from a text file into the running scene, and later switches
 * between the scenes it built. With indEscena -1 it reads the file's header and scene records and
 * builds one empty GameObject per scene, holding its hotspot spheres. It also makes one menu
 * button per scene that calls CargarEntorno again with that scene's index, loads each scene's
 * front image, and builds a six-image skybox for the first scene. The load fills lists that the
 * switch path reads: scene objects and rotation strings on the main camera's NavegacionProyectos,
 * hotspot data in PuntosEscena, and the skybox textures in CubeMaps[0]. So a switch only works
 * after a load. ExportarEscenaOnline resets export counters and starts a coroutine.
 */
using System;
using System.Globalization;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public partial class DescomponerImagen : MonoBehaviour {

	//Cuando se presiona la escena cargar el entorno virtual de la web
	public void CargarEntorno(String filePath,int indEscena)
    {
		
		// -1 means "load a whole project from filePath". Any other value is used as an index into
		// the scenes already loaded, and filePath is ignored; the scene buttons pass string.Empty.
		if (indEscena == -1)
		{

            PanelMenu.SetActive(true);
            PanelProgresoCarga.SetActive(true);

            // Sections are separated by '·'. Section 0 is a header of '|' fields and section 1
            // holds the scene records, separated by '$'. Example:
            // "3|2|tags·A;0,90,0|...$B;0,0,0|..." gives Cabecera ["3","2","tags"] and two scene
            // records.
            string tFile = File.ReadAllText(filePath);
            //separar el listado de las escenas y guardar en un arreglo
            String[] Lines = tFile.Split('·');

            //Lines[0]; // Contiene indice|version|metatags
            String[] Cabecera= Lines[0].Split('|');


                // int.Parse throws on a non-numeric field, which aborts the load after the menu
                // and progress panels have already been shown.
                SelIndiceProyectos = int.Parse(Cabecera[0]);


            // The third header field is optional; with only two fields, MetaTags keeps whatever
            // value it had before.
            if(Cabecera.Length > 2)
            {
                MetaTags = Cabecera[2];
            }


            //Indicar la version del proyecto seleccionado
            versionP = int.Parse(Cabecera[1]);

            //Lines[1]; // Contiene las isntancias de las escenas
            String[] LinesEscena = Lines[1].Split('$');

            //ruta para el cubemap
            string[] filePathSplit = filePath.Split('\\');
            // carpeta becomes the directory holding the project file, rebuilt from every path
            // segment except the last one.
            string carpeta = string.Empty;

            //indicar que es un dispositivo android y que la escena se esta tomando de la memoria de este
            int DispositivoAndroid = 0;
            // If splitting on backslash gives a single piece, the path has no backslashes and is
            // re-split on '/'. The DispositivoAndroid flag then picks the separator for every
            // image path below. Example: "a/b/proj.txt" gives ["a","b","proj.txt"] and carpeta
            // "a/b".
            if(filePathSplit.Length == 1)
            {
                DispositivoAndroid = 1;
                filePathSplit = filePath.Split('/');
                for (int cc = 0; cc < filePathSplit.Length-1; cc++)
                {
                    if (cc != 0)
                    {
                        carpeta = carpeta + "/" + filePathSplit[cc];
                    }
                    else
                    {
                        carpeta = filePathSplit[cc];
                    }
                }
            }
            else
            {
                for (int cc = 0; cc < filePathSplit.Length - 1; cc++)
                {
                    if (cc != 0)
                    {
                        carpeta = carpeta + "\\" + filePathSplit[cc];
                    }
                    else
                    {
                        carpeta = filePathSplit[cc];
                    }
                }
            }
            

            ObjetoDescripcion.SetActive(false);
            ObjetoTitulo.SetActive(false);
            ObjetoAccion.SetActive(false);
            //El objeto que guarda la posición de las escenas
            Camera.main.GetComponent<NavegacionProyectos>().PosEscenas = 0;
            //Presentar el nombre de los proyectos
            Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.SetActive(true);
            // Shows the second-to-last path segment, the folder that holds the file:
            // "C:\P\Tour\proj.txt" shows "Tour". The switch branch later reads this InputField
            // text to rebuild image paths, so it has to stay the folder name.
            Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text = filePathSplit[filePathSplit.Length-2];

            PanelExpImp.SetActive(false);
            Buscador.SetActive(false);
            

            // Holds one container per scene record. Each container is named with the scene id, and
            // that id is also the subfolder its images are read from.
            GameObject[] auxEscenas = new GameObject[LinesEscena.Length];

            //imagen de la primera escena

            if (ImagenPrimera == null)
            {
                // Created only while null, sized to this load's scene count. Each slot starts as a
                // 2x2 placeholder that LoadImage resizes to the decoded image.
                ImagenPrimera = new Texture2D[auxEscenas.Length];
                for (int y = 0; y < ImagenPrimera.Length; y++)
                {
                    ImagenPrimera[y] = new Texture2D(2, 2);
                }
            }

            //contar el numero de escenas eliminadas por el usuario para no crear el menu
            int contarTextEliminadas = 0;

            // Each scene record is split on '|'. Field 0 is "id;rotation" and every later field is
            // one hotspot.
            for (int cantEscenas = 0; cantEscenas < LinesEscena.Length; cantEscenas++)
            {
                // The project progress bar grows by one step per scene: with 4 scenes it shows
                // 0.25, 0.5, 0.75, 1.0. GameObject.Find returns only active objects, so the
                // scrollbar must be active here.
                GameObject.Find("ScrollbarCargarPro").GetComponent<Scrollbar>().size = (float)(cantEscenas + 1) / LinesEscena.Length;

                //guardar los valores por cada escena en un objeto vacio para saber a que escena pertenece
                String[] DescomponerInformacion = LinesEscena[cantEscenas].Split('|');//DescomponerInformacion[0] ;//#Id;#Rotation

                String[] escenaOPunto = DescomponerInformacion[0].Split(';');
                //escenaOPunto[0]= escena
                //escenaOPunto[1]= rotacion

                auxEscenas[cantEscenas] = new GameObject(escenaOPunto[0]);

                    // CargandoProyecto must split on '-' into at least five pieces. Pieces 0, 2
                    // and 4 are interleaved with the project folder name and the scene id to form
                    // the status text.
                    string[] partesCarg = CargandoProyecto.Split('-');
                    GameObject.Find("TextoCarga").GetComponent<Text>().text = partesCarg[0] + " " + filePathSplit[filePathSplit.Length - 2] + " " + partesCarg[2] + " " + auxEscenas[cantEscenas].name + " " + partesCarg[4];

                    // Escenas and Rotacion are appended in step, so index i in both refers to the
                    // same scene. The switch branch relies on that pairing.
                    Camera.main.GetComponent<NavegacionProyectos>().Escenas.Add(auxEscenas[cantEscenas]);

                    Camera.main.GetComponent<NavegacionProyectos>().Rotacion.Add(escenaOPunto[1]);

                // The menu panel is turned on only while the button is created and parented, then
                // turned off again below.
                PanelMenuEscenas.SetActive(true);
                //en cada Iteracion crea un boton
                GameObject BotonEscena = GameObject.Instantiate(Boton3);
                BotonEscena.name = "BM" + escenaOPunto[0];
                BotonEscena.transform.SetParent(PanelMenuEscenas.transform);
                BotonEscena.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                BotonEscena.GetComponentInChildren<Text>().text = "";
                int indice2 = contarTextEliminadas;
                    // indice2 is a new local each iteration, so each lambda captures its own value
                    // instead of the shared counter. The counter rises once per record, so button
                    // k calls CargarEntorno(string.Empty, k), which takes the switch branch for
                    // scene k.
                    BotonEscena.GetComponent<Button>().onClick.AddListener(() => CargarEntorno(string.Empty, indice2));

                //Desactivar panel de escenas
                PanelMenuEscenas.SetActive(false);

                //El objeto que guarda la posición de las escenas
                Camera.main.GetComponent<NavegacionProyectos>().PosEscenas = cantEscenas;

                contarTextEliminadas++;

                //cargar las imagenes
                if (DispositivoAndroid == 0)
                {
                    // Each scene's front image is read from carpeta/<scene id>/0.jpg. A missing
                    // file throws and stops the load partway.
                    ImagenPrimera[cantEscenas].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\0.jpg"));
                }
                if (DispositivoAndroid == 1)
                {
                    ImagenPrimera[cantEscenas].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/0.jpg"));
                }


                // Only the first scene gets a full skybox, becomes active and sets the view; every
                // other scene container stays inactive until its button is pressed.
                if (cantEscenas == 0)
                {
                    // Here SelEscena holds the first scene's menu button, whereas the switch
                    // branch stores a scene object in it.
                    SelEscena = BotonEscena;
                    //Se lee y guarda las imagenes del cube map

                    Texture2D[] cubemapTexture;

                    cubemapTexture = new Texture2D[6];

                    cubemapTexture[0] = new Texture2D(2, 2);
                    cubemapTexture[1] = new Texture2D(2, 2);
                    cubemapTexture[2] = new Texture2D(2, 2);
                    cubemapTexture[3] = new Texture2D(2, 2);
                    cubemapTexture[4] = new Texture2D(2, 2);
                    cubemapTexture[5] = new Texture2D(2, 2);

                    // Slot 0 reuses the front image already decoded into ImagenPrimera instead of
                    // reading 0.jpg a second time, so both references point to the same Texture2D.
                    if (DispositivoAndroid == 0)
                    {
                        cubemapTexture[0] = ImagenPrimera[cantEscenas];
                        cubemapTexture[1].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\1.jpg"));
                        cubemapTexture[2].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\2.jpg"));
                        cubemapTexture[3].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\3.jpg"));
                        cubemapTexture[4].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\4.jpg"));
                        cubemapTexture[5].LoadImage(File.ReadAllBytes(carpeta + "\\" + escenaOPunto[0] + "\\5.jpg"));
                    }
                    if (DispositivoAndroid == 1)
                    {
                        cubemapTexture[0] = ImagenPrimera[cantEscenas];
                        cubemapTexture[1].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/1.jpg"));
                        cubemapTexture[2].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/2.jpg"));
                        cubemapTexture[3].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/3.jpg"));
                        cubemapTexture[4].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/4.jpg"));
                        cubemapTexture[5].LoadImage(File.ReadAllBytes(carpeta + "/" + escenaOPunto[0] + "/5.jpg"));
                    }


                    // Clamp keeps edge samples from wrapping to the opposite side of each face,
                    // which would otherwise show as lines along the skybox seams.
                    cubemapTexture[0].wrapMode = TextureWrapMode.Clamp;
                    cubemapTexture[1].wrapMode = TextureWrapMode.Clamp;
                    cubemapTexture[2].wrapMode = TextureWrapMode.Clamp;
                    cubemapTexture[3].wrapMode = TextureWrapMode.Clamp;
                    cubemapTexture[4].wrapMode = TextureWrapMode.Clamp;
                    cubemapTexture[5].wrapMode = TextureWrapMode.Clamp;
                    // Both this code and the switch branch read only CubeMaps[0]. Image n.jpg maps
                    // to a face as follows: 4 front, 0 back, 5 left, 3 right, 2 up, 1 down.
                    CubeMaps.Add(cubemapTexture);
                    MatCub.SetTexture("_FrontTex", CubeMaps[0][4]);
                    MatCub.SetTexture("_BackTex", CubeMaps[0][0]);
                    MatCub.SetTexture("_LeftTex", CubeMaps[0][5]);
                    MatCub.SetTexture("_RightTex", CubeMaps[0][3]);
                    MatCub.SetTexture("_UpTex", CubeMaps[0][2]);
                    MatCub.SetTexture("_DownTex", CubeMaps[0][1]);
                    RenderSettings.skybox = MatCub;
                    auxEscenas[cantEscenas].SetActive(true);

                        // The rotation is "x,y,z", parsed with the invariant culture so '.' is the
                        // decimal point on every device locale. Example: "0,90.5,0" becomes
                        // Mirar(0, 90.5, 0).
                        string[] posRot = escenaOPunto[1].Split(',');

                        GameObject.Find("FPSController").GetComponent<FirstPersonController>().Mirar(float.Parse(posRot[0], CultureInfo.InvariantCulture), float.Parse(posRot[1], CultureInfo.InvariantCulture), float.Parse(posRot[2], CultureInfo.InvariantCulture));
                    imagenPrimeraCargada = 1;
                }
                else
                {
                    auxEscenas[cantEscenas].SetActive(false);
                }
                    // Starts at 1 because field 0 is the scene header. Each hotspot field splits
                    // on '¿' into at least 27 parts (indices 0 to 26); fewer parts throw.
                    for (int y = 1; y < DescomponerInformacion.Length; y++)
                    {
                        // The per-scene bar restarts for every scene. A scene with 3 hotspots has
                        // 4 fields and shows 0.5, 0.75, 1.0.
                        GameObject.Find("ScrollbarCargarEsc").GetComponent<Scrollbar>().size = (float)(y + 1) / DescomponerInformacion.Length;

                        String[] CaracteristicasPC = DescomponerInformacion[y].Split('¿');

                        GameObject esfera = null;

                        esfera = Instantiate(Esferas);
                        // Field 5 picks the icon by exact text match. A name that matches none of
                        // the five strings keeps the prefab's own texture.
                        if (CaracteristicasPC[5] == "Información")
                        {
                            esfera.GetComponent<MeshRenderer>().materials[0].mainTexture = Iconos[4];
                        }
                        if (CaracteristicasPC[5] == "Cambiar entorno")
                        {
                            esfera.GetComponent<MeshRenderer>().materials[0].mainTexture = Iconos[3];
                        }
                        if (CaracteristicasPC[5] == "Ir a otra habitacion")
                        {
                            esfera.GetComponent<MeshRenderer>().materials[0].mainTexture = Iconos[1];
                        }
                        if (CaracteristicasPC[5] == "Link")
                        {
                            esfera.GetComponent<MeshRenderer>().materials[0].mainTexture = Iconos[2];
                        }
                        if (CaracteristicasPC[5] == "Abrir Archivo")
                        {
                            esfera.GetComponent<MeshRenderer>().materials[0].mainTexture = Iconos[0];
                        }

                        // Parenting to the scene container means the sphere is shown and hidden
                        // together with its scene.
                        esfera.transform.SetParent(auxEscenas[cantEscenas].transform);

                        // The sphere is named from field 1. The switch branch matches child names
                        // against PuntosEscena entries, so a name repeated across scenes resolves
                        // to the first entry stored.
                        esfera.name = CaracteristicasPC[1];

                        String[] Colores = CaracteristicasPC[2].Split(',');

                    // Field 2 is "r,g,b,a", each part parsed with the invariant culture; "1,0,0,1"
                    // gives opaque red. The same color is stored on the record below, so it can be
                    // restored later.
                    esfera.GetComponent<MeshRenderer>().materials[0].color = new Color(float.Parse(Colores[0], CultureInfo.InvariantCulture), float.Parse(Colores[1], CultureInfo.InvariantCulture), float.Parse(Colores[2], CultureInfo.InvariantCulture), float.Parse(Colores[3], CultureInfo.InvariantCulture));


                        String[] Posiciones = CaracteristicasPC[3].Split(',');

                        // Field 3 is "x,y,z", the world position. It is parsed again below into
                        // the record's Posicion.
                        esfera.transform.position = new Vector3(float.Parse(Posiciones[0], CultureInfo.InvariantCulture), float.Parse(Posiciones[1], CultureInfo.InvariantCulture), float.Parse(Posiciones[2], CultureInfo.InvariantCulture));

                        // Turns the sphere to face wherever the camera is at load time.
                        esfera.transform.LookAt(Camera.main.transform);

                        // This record keeps each parsed hotspot field in PuntosEscena so later
                        // code can use it without the sphere.
                        PuntosCaliente Auxiliar = new PuntosCaliente();
                        Auxiliar.color = new Color(float.Parse(Colores[0], CultureInfo.InvariantCulture), float.Parse(Colores[1], CultureInfo.InvariantCulture), float.Parse(Colores[2], CultureInfo.InvariantCulture), float.Parse(Colores[3], CultureInfo.InvariantCulture));
                        Auxiliar.Accion = new TipoAccion();
                        // Fields read onward: 0 id, 5 action name, 6 action path, 7 title, 8
                        // description, 9 to 11 and 18 to 20 two coordinate triples, 12 to 17 name
                        // label settings, 21 to 26 description label settings. The int fields
                        // throw on decimals.
                        Auxiliar.id = int.Parse(CaracteristicasPC[0]);
                        Auxiliar.Accion.nombre = CaracteristicasPC[5];
                        Auxiliar.Accion.ruta = CaracteristicasPC[6];
                        Auxiliar.titulo = CaracteristicasPC[7];
                        Auxiliar.descripcion = CaracteristicasPC[8];
                        Auxiliar.Posx = float.Parse(CaracteristicasPC[9], CultureInfo.InvariantCulture);
                        Auxiliar.Posy = float.Parse(CaracteristicasPC[10], CultureInfo.InvariantCulture);
                        Auxiliar.Posz = float.Parse(CaracteristicasPC[11], CultureInfo.InvariantCulture);

                        Auxiliar.VisualizarNombre = int.Parse(CaracteristicasPC[12]);

                        Auxiliar.fuenteNombre = CaracteristicasPC[13];
                        Auxiliar.tamanoFuente = int.Parse(CaracteristicasPC[14]);
                        Auxiliar.ColorRNombre = float.Parse(CaracteristicasPC[15], CultureInfo.InvariantCulture);
                        Auxiliar.ColorGNombre = float.Parse(CaracteristicasPC[16], CultureInfo.InvariantCulture);
                        Auxiliar.ColorBNombre = float.Parse(CaracteristicasPC[17], CultureInfo.InvariantCulture);

                        Auxiliar.PosxD = float.Parse(CaracteristicasPC[18], CultureInfo.InvariantCulture);
                        Auxiliar.PosyD = float.Parse(CaracteristicasPC[19], CultureInfo.InvariantCulture);
                        Auxiliar.PoszD = float.Parse(CaracteristicasPC[20], CultureInfo.InvariantCulture);

                        Auxiliar.VisualizarDescrip = int.Parse(CaracteristicasPC[21]);

                        Auxiliar.fuenteDescripcion = CaracteristicasPC[22];
                        Auxiliar.tamanoDescripcion = int.Parse(CaracteristicasPC[23]);
                        Auxiliar.ColorRDescrip = float.Parse(CaracteristicasPC[24], CultureInfo.InvariantCulture);
                        Auxiliar.ColorGDescrip = float.Parse(CaracteristicasPC[25], CultureInfo.InvariantCulture);
                        Auxiliar.ColorBDescrip = float.Parse(CaracteristicasPC[26], CultureInfo.InvariantCulture);

                        // Stores the scene id so each hotspot can be tied back to its scene.
                        Auxiliar.escena = escenaOPunto[0];
                        Auxiliar.Posicion = new Vector3(float.Parse(Posiciones[0], CultureInfo.InvariantCulture), float.Parse(Posiciones[1], CultureInfo.InvariantCulture), float.Parse(Posiciones[2], CultureInfo.InvariantCulture));
                        Auxiliar.nombre = CaracteristicasPC[1];

                        PuntosEscena.Add(Auxiliar);
                        // Counts each hotspot added, across every scene of the load; nothing in
                        // this method sets it back to zero.
                        NumPuntos++;
                    }

            }

            // Find returns only active objects, so this hides the name input only if it is
            // currently showing.
            if (GameObject.Find("InputNombreProyecto"))
            {
                GameObject.Find("InputNombreProyecto").SetActive(false);
            }
            PanelProgresoCarga.SetActive(false);
                PanelProyectosOnline.SetActive(false);
                scrolls.SetActive(false);
                mascara.SetActive(false);

                //Cargar el logo del proyecto

                if(File.Exists(carpeta + "/Logo.jpg"))
                {
                    // Logo.jpg and then Logo.png are both checked. If both exist, the png is
                    // loaded last and its sprite is the one shown. The pivot (0,0) is the sprite's
                    // bottom-left corner.
                    IMGLogo = new Texture2D(2, 2);
                    IMGLogo.LoadImage(File.ReadAllBytes(carpeta + "/Logo.jpg"));
                    Logo.GetComponent<Image>().sprite = Sprite.Create(IMGLogo, new Rect(0, 0, IMGLogo.width, IMGLogo.height), new Vector2(0, 0));
                    Logo.SetActive(true);
                }

                if (File.Exists(carpeta + "/Logo.png"))
                {
                    IMGLogo = new Texture2D(2, 2);
                    IMGLogo.LoadImage(File.ReadAllBytes(carpeta + "/Logo.png"));
                    Logo.GetComponent<Image>().sprite = Sprite.Create(IMGLogo, new Rect(0, 0, IMGLogo.width, IMGLogo.height), new Vector2(0, 0));
                    Logo.SetActive(true);
                }
                BotonAceptar.SetActive(true);

            // The download status is updated only when that text object exists and is active.
            if(GameObject.Find("TextoDescarga"))
            {
                GameObject.Find("TextoDescarga").GetComponent<Text>().text = ProyectoCargado;
                GameObject.Find("ScrollbarDescarga").GetComponent<Scrollbar>().size = 1;
            }


        }
		else
		{
			
			// An index at or beyond the scene count does nothing here and goes straight to the
			// shared steps at the end.
			if (indEscena < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count) {
                
                // Hides every scene first, so that only the chosen one is left visible.
                for (int i = 0; i < Camera.main.GetComponent<NavegacionProyectos>().Escenas.Count; i++) {
					Camera.main.GetComponent<NavegacionProyectos>().Escenas[i].SetActive (false);
				}
				
				ObjetoDescripcion.SetActive (false);
				ObjetoTitulo.SetActive (false);
				ObjetoAccion.SetActive (false);

				// Clears the selected hotspot name, since the previous scene's hotspots are now
				// hidden.
				PuntoSel = string.Empty;

				Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].SetActive(true);

				// Resets each child sphere of the chosen scene to the color stored for the first
				// PuntosEscena entry with the same name.
				foreach (Transform children in Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].transform)
				{
					
					for (int i = 0; i < PuntosEscena.Count; i++) {
						if (PuntosEscena [i].nombre == children.name) {
							children.GetComponent<MeshRenderer> ().materials [0].color = PuntosEscena [i].color;
							break;
						}

					}
				}
				// Rotacion shares indices with Escenas because both were filled in record order
				// during the load.
				String[] DescomponerPos = Camera.main.GetComponent<NavegacionProyectos>().Rotacion[indEscena].Split(',');

				GameObject.Find("FPSController").GetComponent<FirstPersonController>().Mirar(float.Parse( DescomponerPos[0], CultureInfo.InvariantCulture), float.Parse(DescomponerPos[1], CultureInfo.InvariantCulture), float.Parse(DescomponerPos[2], CultureInfo.InvariantCulture));

				SelEscena = Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena];

				// Faces 1 to 5 of the current set are destroyed; face 0 is not. After the first
				// load, face 0 is the same Texture2D held in ImagenPrimera[0].
				DestroyImmediate (CubeMaps[0][1]);
				DestroyImmediate (CubeMaps[0][2]);
				DestroyImmediate (CubeMaps[0][3]);
				DestroyImmediate (CubeMaps[0][4]);
				DestroyImmediate (CubeMaps[0][5]);
				// Releases memory from the destroyed textures before six new images are decoded.
				System.GC.Collect ();
				Resources.UnloadUnusedAssets ();

				//Cargar imagen del cube Map
				Texture2D[] cubemapTexture;

				cubemapTexture = new Texture2D[6];

				cubemapTexture [0] = new Texture2D (2, 2);
				cubemapTexture [1] = new Texture2D (2, 2);
				cubemapTexture [2] = new Texture2D (2, 2);
				cubemapTexture [3] = new Texture2D (2, 2);
				cubemapTexture [4] = new Texture2D (2, 2);
				cubemapTexture [5] = new Texture2D (2, 2);



				//ruta para el cubemap
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    // When the device download folder exists, images come from a fixed folder
                    // beneath it, followed by the project name from NombreProyecto and the scene
                    // name. Otherwise they come from two levels above persistentDataPath. The
                    // folder of the originally loaded file is not used here, and each face repeats
                    // the same existence test.
                    cubemapTexture[0].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/0.jpg"));
                }
                else
                {
                    cubemapTexture[0].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/0.jpg"));
                }
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    cubemapTexture[1].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/1.jpg"));
                }
                else
                {
                    cubemapTexture[1].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/1.jpg"));
                }
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    cubemapTexture[2].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/2.jpg"));
                }
                else
                {
                    cubemapTexture[2].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/2.jpg"));
                }
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    cubemapTexture[3].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/3.jpg"));
                }
                else
                {
                    cubemapTexture[3].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/3.jpg"));
                }
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    cubemapTexture[4].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/4.jpg"));
                }
                else
                {
                    cubemapTexture[4].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/4.jpg"));
                }
                if (Directory.Exists("/storage/emulated/0/Download"))
                {
                    cubemapTexture[5].LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/5.jpg"));
                }
                else
                {
                    cubemapTexture[5].LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Camera.main.GetComponent<NavegacionProyectos>().NombreProyecto.GetComponent<InputField>().text + "/" + Camera.main.GetComponent<NavegacionProyectos>().Escenas[indEscena].name + "/5.jpg"));
                }

                cubemapTexture[0].wrapMode = TextureWrapMode.Clamp;
                cubemapTexture[1].wrapMode = TextureWrapMode.Clamp;
                cubemapTexture[2].wrapMode = TextureWrapMode.Clamp;
                cubemapTexture[3].wrapMode = TextureWrapMode.Clamp;
                cubemapTexture[4].wrapMode = TextureWrapMode.Clamp;
                cubemapTexture[5].wrapMode = TextureWrapMode.Clamp;


                // Replaces slot 0 rather than appending, so the list keeps one entry for the
                // active skybox.
                CubeMaps[0] = cubemapTexture;

				MatCub.SetTexture("_FrontTex", CubeMaps[0][4]);
				MatCub.SetTexture("_BackTex", CubeMaps[0][0]);
				MatCub.SetTexture("_LeftTex", CubeMaps[0][5]);
				MatCub.SetTexture("_RightTex", CubeMaps[0][3]);
				MatCub.SetTexture("_UpTex", CubeMaps[0][2]);
				MatCub.SetTexture("_DownTex", CubeMaps[0][1]);
				RenderSettings.skybox = MatCub;

			}

		}

		// This and the steps below run after either branch, including for an out-of-range index.
		verFueraEtiqueta = 0;
		bannerView.Hide ();

		if (GameObject.Find ("Gaze Pointer Cursor")) {
			// Sets the cursor's x and y scale to 0.15 and keeps its current z scale.
			GameObject.Find ("Gaze Pointer Cursor").transform.localScale = new Vector3(0.15f, 0.15f, GameObject.Find ("Gaze Pointer Cursor").transform.localScale.z);
		}
	}

    /// <summary>
    /// Resets the export counters and guardarDatos to 0 and advances IndiceProyectos before the
    /// coroutine starts, so the coroutine sees the new state from its first step.
    /// </summary>
    public void ExportarEscenaOnline()
	{
		
		ContarEscenasOnlineExp = 0;
		ContarPuntosOnlineExp = 0;
		guardarDatos = 0;
		IndiceProyectos++;
		
			// The coroutine runs over later frames, so this method returns before its work is
			// done.
			StartCoroutine(eliminarDatosOnline(contarEstadoGuardado));
		
	}
}
