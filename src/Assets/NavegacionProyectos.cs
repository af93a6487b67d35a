using System.Collections.Generic;
using UnityEngine;

//Componente de la cámara principal: las escenas del proyecto abierto, su rotación y el nombre del proyecto
public class NavegacionProyectos : MonoBehaviour {

	//Los objetos de cada escena, en el orden del proyecto
	public List<GameObject> Escenas = new List<GameObject>();

	//La rotación inicial de cada escena, "x,y,z"
	public List<string> Rotacion = new List<string>();

	//La escena en la que se está
	public int PosEscenas = 0;

	//Objeto con el InputField que guarda el nombre del proyecto abierto
	public GameObject NombreProyecto;
}
