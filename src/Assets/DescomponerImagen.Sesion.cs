using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class DescomponerImagen : MonoBehaviour {

	/// <summary>
	/// The lambda captures the indice argument, so each button's click later calls
	/// SelProyectoOnline with the index it was given here.
	/// </summary>
	public void AsignarPara(int indice, GameObject Boton) {
		Boton.GetComponentInChildren<Button>().onClick.AddListener(() => { SelProyectoOnline(indice); });
	}

	public void Enlace() {
		Application.OpenURL("https://www.vendor.example/ogo-home-vr/");
	}

	public void logear()
	{
		// Scans every column of RegistrosProyectos; row 0 fixes the count, and rows 5, 6 and 7 are
		// read at the same index.
		for (int e = 0; e < RegistrosProyectos[0].Length; e++)
		{

			// A record matches on the code field alone, or on user and password together.
			if (RegistrosProyectos[7][e] == GameObject.Find("LogearCodigo").GetComponent<InputField>().text || (RegistrosProyectos[5][e] == GameObject.Find("LogearUsuario").GetComponent<InputField>().text && RegistrosProyectos[6][e] == GameObject.Find("LogearPass").GetComponent<InputField>().text))
			{

                    GameObject.Find("CerrarSesion").GetComponent<Button>().interactable = true;
                    // Keeps the image's RGB and changes only alpha; cerrarSesion uses a different
                    // alpha.
                    GameObject.Find("CerrarSesion").GetComponent<Image>().color = new Color(GameObject.Find("CerrarSesion").GetComponent<Image>().color.r, GameObject.Find("CerrarSesion").GetComponent<Image>().color.g, GameObject.Find("CerrarSesion").GetComponent<Image>().color.b, 41f / 255f);


			}
		}

		// These fields are stored whether or not any record matched, and AbrirProyectoOnline runs
		// either way.
		usuario = GameObject.Find("LogearUsuario").GetComponent<InputField>().text;
		pass = GameObject.Find("LogearPass").GetComponent<InputField>().text;
		codigo = GameObject.Find("LogearCodigo").GetComponent<InputField>().text;



		PanelLogin.SetActive(false);
		AbrirProyectoOnline();
	}

	public void cerrarSesion()
	{
		GameObject.Find("CerrarSesion").GetComponent<Button>().interactable = false;
			GameObject.Find("CerrarSesion").GetComponent<Image>().color = new Color(GameObject.Find("CerrarSesion").GetComponent<Image>().color.r, GameObject.Find("CerrarSesion").GetComponent<Image>().color.g, GameObject.Find("CerrarSesion").GetComponent<Image>().color.b, 42f / 255f);
			

		PanelAcercaDe.SetActive(false);

		scrolls.SetActive (false);
		PanelProyectosOnline.SetActive (false);

		// Clears the session values before AbrirProyectoOnline is called again.
		idcreador = 0;
		TipoUsuario = "0";
		usuario = string.Empty;
		pass = string.Empty;
		codigo = string.Empty;

		AbrirProyectoOnline();
	}

	public void SalidaEtiqueta()
	{
		verFueraEtiqueta = 0;
	}

	public void EntrarEtiqueta()
	{
		verFueraEtiqueta = 1;
	}

	public void CambiarVel()
	{
		// float.Parse throws if the field's text is not a number, leaving Velocidad unchanged.
		Velocidad = float.Parse(GameObject.Find("InputVelo").GetComponent<InputField>().text);
	}
}
