/*
 * Rebuilds the project list panel from the search box text. BuscarProyecto clears
 * PanelProyectosOnline, then builds it in one of two ways. When ProyectosOnOff is 0, it reads
 * local project folders and hands each matching name to CargarOpciones. Otherwise it walks the
 * RegistrosProyectos columns and builds Boton copies, taking icons and logos from the parallel
 * IDSProyectos, IconosIMG and LogosIMG lists. UltimoProyecto collects the names already shown so
 * each name gets one entry, and j counts entries to decide whether the scroll bar appears.
 * CargarOpciones builds a Boton2 entry for one local project, loads its Icono.jpg and Logo.png,
 * and wires its open and delete buttons.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class DescomponerImagen : MonoBehaviour
{
    public void BuscarProyecto()
    {
        // Every search starts from an empty panel, so earlier results are removed before any new
        // button is parented to it.
        foreach (Transform A in PanelProyectosOnline.transform)
        {
            Destroy(A.gameObject);
        }
        // UltimoProyecto grows as ",name1,name2" and is the only record of names already shown. j
        // counts every entry created in either branch.
        string UltimoProyecto = "";
        int j = 0;
        if (ProyectosOnOff == 0)
        {
            string ProyectosStats = "";
            // The index file comes from the shared download folder if that folder exists,
            // otherwise from two levels above persistentDataPath. Each project folder is located
            // separately below, so a project can be found in the fallback location even when the
            // index came from the shared folder.
            if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software"))
            {
                ProyectosStats = System.IO.File.ReadAllText("/storage/emulated/0/Download/DALTANO Software/" + "Proyectos.txt");
            }
            else
            {
                ProyectosStats = System.IO.File.ReadAllText(Application.persistentDataPath + "/../../" + "Proyectos.txt");
            }
            // The index is a comma-separated list of folder names. Empty entries, such as one left
            // by a trailing comma, are rejected by the arr[i] != "" checks.
            string[] arr = ProyectosStats.Split(','); 
            for (int i = 0; i < arr.Length; i++)
            {
                string ParamsDocument = "";
                if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software/" + arr[i]) && arr[i] != "")
                {
                    ParamsDocument = System.IO.File.ReadAllText("/storage/emulated/0/Download/DALTANO Software/" + arr[i] + "/" + "Parametros.txt");
                    // Only the first '·' section of Parametros.txt is used. Its '|' fields are:
                    // field 0, an integer, and field 2, the text matched against the search.
                    // int.Parse throws if field 0 is not a whole number, which stops the whole
                    // search.
                    string[] Seccion = ParamsDocument.Split('·');
                    string[] arr1 = Seccion[0].Split('|');
                    // Overwritten for every project read, so after the loop it holds the value
                    // from the last project whose parameters file was opened.
                    SelIndiceProyectos = int.Parse(arr1[0]);
                    // Projects whose first section has fewer than three fields are never listed.
                    if (arr1.Length > 2)
                    {
                        // A plain substring test on either the description field or the folder
                        // name. An empty search box matches every project, because Contains("") is
                        // true.
                        if (arr1[2].Contains(GameObject.Find("InputBuscador").GetComponent<InputField>().text) || (arr[i]).Contains(GameObject.Find("InputBuscador").GetComponent<InputField>().text))
                        {
                            // Appending "," turns ",Casa" into ",Casa," so the check matches whole
                            // names only. For example, "Casa" is found, but "Cas" does not match
                            // ",Cas,".
                            if (arr[i] != "" && !(UltimoProyecto + ",").Contains("," + arr[i] + ","))
                            {
                                CargarOpciones(arr[i]);
                                UltimoProyecto = UltimoProyecto + "," + arr[i];
                                j++;
                            }
                        }
                    }
                }
                else
                {
                    if (System.IO.Directory.Exists(Application.persistentDataPath + "/../../" + arr[i]) && arr[i] != "")
                    {
                        ParamsDocument = System.IO.File.ReadAllText(Application.persistentDataPath + "/../../" + arr[i] + "/" + "Parametros.txt");
                        string[] Seccion = ParamsDocument.Split('·');
                        string[] arr1 = Seccion[0].Split('|');
                        SelIndiceProyectos = int.Parse(arr1[0]);
                        if (arr1.Length > 2)
                        {
                            // The fallback folder uses VerificarPalabras instead of Contains. A
                            // result of 1 from either the folder name or field 2 counts as a
                            // match.
                            int ProyectoActual = VerificarPalabras(arr[i], GameObject.Find("InputBuscador").GetComponent<InputField>().text);
                            int ProyectoActual2 = VerificarPalabras(arr1[2], GameObject.Find("InputBuscador").GetComponent<InputField>().text);

                            // Splitting ",a,b" gives "", "a" and "b". Exact comparison against
                            // each piece gives the same whole-name test as the comma-wrapped
                            // Contains above.
                            string[] arr2 = UltimoProyecto.Split(',');
                            int YaMostrado = 0;
                            for (int y = 0; y < arr2.Length; y++)
                            {
                                if (arr2[y] == arr[i])
                                {
                                    YaMostrado = 1;
                                    break;
                                }
                            }

                            if (ProyectoActual == 1 || ProyectoActual2 == 1)
                            {
                                if (YaMostrado != 1)
                                {
                                    CargarOpciones(arr[i]);
                                    UltimoProyecto = UltimoProyecto + "," + arr[i];
                                    j++;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // RegistrosProyectos is indexed column first: column 0 holds ids, 1 names, 2 to 4
            // flags, and 10 the searchable text. Column 0 sets the row count, and the loop stops
            // one short of its last row. Every other column read must be at least that long.
            for (int i = 0; i < RegistrosProyectos[0].Length - 1; i++)
            {
                int ProyectoActual = VerificarPalabras(RegistrosProyectos[1][i], GameObject.Find("InputBuscador").GetComponent<InputField>().text);
                int ProyectoActual2 = VerificarPalabras(RegistrosProyectos[10][i], GameObject.Find("InputBuscador").GetComponent<InputField>().text);

                string[] arr = UltimoProyecto.Split(',');
                int YaMostrado = 0;
                for (int y = 0; y < arr.Length; y++)
                {
                    if (arr[y] == RegistrosProyectos[1][i])
                    {
                        YaMostrado = 1;
                        break;
                    }
                }
                // A row is listed only if flags 2, 3 and 4 are all "1" and its name is not empty,
                // in addition to matching the search and not being shown already.
                if (RegistrosProyectos[2][i] == "1" && RegistrosProyectos[3][i] == "1" && RegistrosProyectos[4][i] == "1" && RegistrosProyectos[1][i] != "")
                {
                    if (ProyectoActual == 1 || ProyectoActual2 == 1)
                    {
                        if (YaMostrado != 1)
                        {
                            // Each button is named "BP" plus the project name. AsignarPara
                            // receives the row index i, so the button is tied to that row of
                            // RegistrosProyectos.
                            GameObject NuevoProyecto = Instantiate(Boton);
                            NuevoProyecto.name = "BP" + RegistrosProyectos[1][i];
                            NuevoProyecto.transform.SetParent(PanelProyectosOnline.transform);
                            NuevoProyecto.GetComponentInChildren<Text>().text = (RegistrosProyectos[1][i]);
                            AsignarPara(i, NuevoProyecto);
                            UltimoProyecto = UltimoProyecto + "," + RegistrosProyectos[1][i];
                            // IDSProyectos, IconosIMG and LogosIMG are parallel by index y. The
                            // row's id in column 0 selects which textures apply.
                            for (int y = 0; y < IconosIMG.Count; y++)
                            {
                                if (RegistrosProyectos[0][i] == IDSProyectos[y])
                                {
                                    // The break below is inside this test. If a matching id has an
                                    // icon whose width is 8, the search continues to later
                                    // entries, and the first other match is used.
                                    if (IconosIMG[y].width != 8)
                                    {
                                        foreach (Transform hijo in NuevoProyecto.transform)
                                        {
                                            if (hijo.name == "Pulsar")
                                            {
                                                // The sprite rectangle is fixed at 256x256, so icon
                                                // textures are expected to be at least that size.
                                                hijo.GetComponent<Image>().sprite = Sprite.Create(IconosIMG[y], new Rect(0.0f, 0.0f, 256, 256), new Vector2(0, 0));
                                            }
                                            // LogosIMG can be shorter than IconosIMG. The Count
                                            // check stops an index past its end, and such buttons
                                            // keep the prefab logo.
                                            if (hijo.name == "Logo" && LogosIMG.Count > y)
                                            {
                                                hijo.GetComponent<Image>().sprite = Sprite.Create(LogosIMG[y], new Rect(0.0f, 0.0f, LogosIMG[y].width, LogosIMG[y].height), new Vector2(0, 0));
                                                hijo.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                                                float PorcentajeTamaño = 0;

                                                // Fits the logo into a 130x75 box while keeping its
                                                // aspect ratio, anchored by its full size. Example:
                                                // 260x100 gives factor 0.5 and 50 ≤ 75, so size
                                                // 130x50 at (-130,-50). A 200x200 logo first gives
                                                // 130x130, which is too tall, so the factor becomes
                                                // 75/200 and the result is 75x75 at (-75,-75). Logos
                                                // within 130x75 keep the prefab size.
                                                if (LogosIMG[y].width > 130)
                                                {
                                                    PorcentajeTamaño = 130 / (float)LogosIMG[y].width;
                                                    if (LogosIMG[y].height * PorcentajeTamaño > 75)
                                                    {
                                                        PorcentajeTamaño = 75 / (float)LogosIMG[y].height;
                                                        hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(LogosIMG[y].width * PorcentajeTamaño, 75);
                                                        hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (LogosIMG[y].width * PorcentajeTamaño), -75);
                                                    }
                                                    else
                                                    {
                                                        hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(130, LogosIMG[y].height * PorcentajeTamaño);
                                                        hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, -1 * (LogosIMG[y].height * PorcentajeTamaño));
                                                    }
                                                }
                                                else
                                                {
                                                    if (LogosIMG[y].height > 75)
                                                    {
                                                        PorcentajeTamaño = 75 / (float)LogosIMG[y].height;
                                                        hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(LogosIMG[y].width * PorcentajeTamaño, 75);
                                                        hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (LogosIMG[y].width * PorcentajeTamaño), -75);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // SetParent keeps world position by default, which can change the
                            // local scale, so the scale is reset to 1 once the button is built.
                            NuevoProyecto.transform.localScale = new Vector3(1, 1, 1);
                            // Square cells, five per row across the canvas width less 150. A
                            // 1080-wide canvas gives (1080-150)/5 = 186. This is set again for
                            // every button created.
                            PanelProyectosOnline.GetComponent<GridLayoutGroup>().cellSize = new Vector2((GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width - 150) / 5, (GameObject.Find("Overlay Canvas").GetComponent<RectTransform>().rect.width - 150) / 5);
                            j++;
                        }
                    }
                }
            }
        }
        // More than six entries shows the scroll bar. Otherwise it is reset to the top value 0 and
        // hidden.
        if (j > 6)
        {
            scrolls.SetActive(true);
        }
        else
        {
            scrolls.GetComponent<Scrollbar>().value = 0;
            scrolls.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one local project entry from Boton2. The name used for the label, the file paths and
    /// both button listeners is captured per call, so each entry's listeners act on its own
    /// project.
    /// </summary>
    void CargarOpciones(string Proyecto)
    {
        GameObject NuevoProyecto = Instantiate(Boton2);
        NuevoProyecto.name = "BP" + Proyecto;
        NuevoProyecto.transform.SetParent(PanelProyectosOnline.transform);
        NuevoProyecto.GetComponentInChildren<Text>().text = (Proyecto);
        
        // Only children named "Boton", "Borrar" and "Logo" are handled. Any other child is left as
        // the prefab made it.
        foreach (Transform hijo in NuevoProyecto.transform)
        {
            if (hijo.name == "Boton")
            {
                // The location is chosen by whether the shared folder exists, not by where this
                // project's files are.
                if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software"))
                {
                    if (System.IO.File.Exists("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Icono.jpg"))
                    {
                        // The 2x2 size is a placeholder. LoadImage replaces the texture's size and
                        // contents with the decoded file.
                        Texture2D Imagen = new Texture2D(2, 2);
                        Imagen.LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Icono.jpg"));

                        foreach (Transform nieto in hijo.transform)
                        {
                            if (nieto.name == "Pulsar")
                            {
                                nieto.GetComponent<Image>().sprite = Sprite.Create(Imagen, new Rect(0.0f, 0.0f, 256, 256), new Vector2(0, 0));
                            }
                        }
                    }
                    // GetComponentInChildren also checks hijo itself, so the Button may be on
                    // "Boton" or below it. Clicking passes the full Parametros.txt path to
                    // CargarProyectoOffline.
                    hijo.GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        CargarProyectoOffline("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Parametros.txt");
                    });
                }
                else
                {
                    if (System.IO.File.Exists(Application.persistentDataPath + "/../../" + Proyecto + "/Icono.jpg"))
                    {
                        Texture2D Imagen = new Texture2D(2, 2);
                        Imagen.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Proyecto + "/Icono.jpg"));

                        foreach (Transform nieto in hijo.transform)
                        {
                            if (nieto.name == "Pulsar")
                            {
                                nieto.GetComponent<Image>().sprite = Sprite.Create(Imagen, new Rect(0.0f, 0.0f, 256, 256), new Vector2(0, 0));
                            }
                        }
                    }
                    hijo.GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        CargarProyectoOffline(Application.persistentDataPath + "/../../" + Proyecto + "/Parametros.txt");
                    });
                }
            }
            if (hijo.name == "Borrar")
            {
                // The delete button only hands the project name to MostrarPanelBorrar. Nothing is
                // removed here.
                hijo.GetComponent<Button>().onClick.AddListener(() =>
                {
                    MostrarPanelBorrar(Proyecto);
                });
            }
            if (hijo.name == "Logo")
            {
                if (System.IO.Directory.Exists("/storage/emulated/0/Download/DALTANO Software"))
                {
                    if (System.IO.File.Exists("/storage/emulated/0/Download/DALTANO Software/" + Proyecto  + "/Logo.png"))
                    {
                        Texture2D Imagen = new Texture2D(2, 2);
                        Imagen.LoadImage(System.IO.File.ReadAllBytes("/storage/emulated/0/Download/DALTANO Software/" + Proyecto + "/Logo.png"));
                        hijo.GetComponent<Image>().sprite = Sprite.Create(Imagen, new Rect(0.0f, 0.0f, Imagen.width, Imagen.height), new Vector2(0, 0));
                        hijo.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        float PorcentajeTamaño = 0;

                        // Same 130x75 fit as in BuscarProyecto, but the position is half the size
                        // so the logo is centred. Example: 260x100 gives 130x50 at (-65,-25). When
                        // the height is capped at 75, the y offset is fixed at -35.
                        if (Imagen.width > 130)
                        {
                            PorcentajeTamaño = 130 / (float)Imagen.width;
                            if (Imagen.height * PorcentajeTamaño > 75)
                            {
                                PorcentajeTamaño = 75 / (float)Imagen.height;
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(Imagen.width * PorcentajeTamaño, 75);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (Imagen.width * PorcentajeTamaño) / 2, -35);
                            }
                            else
                            {
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(130, Imagen.height * PorcentajeTamaño);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-65, -1 * (Imagen.height * PorcentajeTamaño) / 2);
                            }
                        }
                        else
                        {
                            if (Imagen.height > 75)
                            {
                                PorcentajeTamaño = 75 / (float)Imagen.height;
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(Imagen.width * PorcentajeTamaño, 75);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (Imagen.width * PorcentajeTamaño) / 2, -35);
                            }
                        }
                    }
                }
                else
                {
                    // Fallback mirror of the branch above, reading Logo.png from two levels above
                    // persistentDataPath.
                    if (System.IO.File.Exists(Application.persistentDataPath + "/../../" + Proyecto + "/Logo.png"))
                    {
                        Texture2D Imagen = new Texture2D(2, 2);
                        Imagen.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/../../" + Proyecto + "/Logo.png"));
                        hijo.GetComponent<Image>().sprite = Sprite.Create(Imagen, new Rect(0.0f, 0.0f, Imagen.width, Imagen.height), new Vector2(0, 0));
                        hijo.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        float PorcentajeTamaño = 0;

                        if (Imagen.width > 130)
                        {
                            PorcentajeTamaño = 130 / (float)Imagen.width;
                            if (Imagen.height * PorcentajeTamaño > 75)
                            {
                                PorcentajeTamaño = 75 / (float)Imagen.height;
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(Imagen.width * PorcentajeTamaño, 75);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (Imagen.width * PorcentajeTamaño) / 2, -35);
                            }
                            else
                            {
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(130, Imagen.height * PorcentajeTamaño);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-65, -1 * (Imagen.height * PorcentajeTamaño) / 2);
                            }
                        }
                        else
                        {
                            if (Imagen.height > 75)
                            {
                                PorcentajeTamaño = 75 / (float)Imagen.height;
                                hijo.GetComponent<RectTransform>().sizeDelta = new Vector2(Imagen.width * PorcentajeTamaño, 75);
                                hijo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * (Imagen.width * PorcentajeTamaño) / 2, -35);
                            }
                        }
                    }
                }
            }
        }
        // Resets the scale after parenting, as BuscarProyecto does for its buttons.
        NuevoProyecto.transform.localScale = new Vector3(1, 1, 1);
    }
}
