using UnityEngine;

//Punto caliente de una escena: lo que muestra al pulsarlo y la acción que hace
public class PuntosCaliente {

	public int id;
	public string nombre;
	public string escena;
	public Color color;
	public Vector3 Posicion;
	public TipoAccion Accion;

	//Titulo y descripción de la etiqueta
	public string titulo;
	public string descripcion;
	public float Posx, Posy, Posz;
	public int VisualizarNombre;
	public string fuenteNombre;
	public int tamanoFuente;
	public float ColorRNombre, ColorGNombre, ColorBNombre;
	public float PosxD, PosyD, PoszD;
	public int VisualizarDescrip;
	public string fuenteDescripcion;
	public int tamanoDescripcion;
	public float ColorRDescrip, ColorGDescrip, ColorBDescrip;
}

//Acción de un punto caliente: Cambiar entorno, Ir a otra habitacion, Link, Abrir Archivo o Información
public class TipoAccion {

	public string nombre;

	//La escena, la dirección o el archivo de la acción
	public string ruta;
}
