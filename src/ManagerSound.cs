/*
 * Plays one clip from Resources when the object starts, either a fixed clip or one picked at
 * random from a list. Start turns off play-on-awake and passes clipsOnAwake to playSound, which
 * loads the clip and plays it through the required AudioSource.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class ManagerSound : MonoBehaviour {
	private AudioSource AS;
	public string clipsOnAwake;

	/**
		- Se Cambia el manejo de sonidos para que acepte varios ficheros de audio dentro de la misma carpeta Sonidos
		- ManagerSound ahora espera una estructura de clipsOnAwake representada de esta forma
				"path de archivo". Ejemplo: Carpeta/Ruta/Archivo
		- Para que un llamado a un sonido aleatorio, se cambia la estructura de clipsOnAwake para que sea representada de esta forma
				"path de archivo; nombre_de_archivo_1, nombre_de_archivo_2, nombre_de_archivo_3, nombre_de_archivo_n-1, nombre_de_archivo-n"
	**/
	void Start(){
		AS = GetComponent<AudioSource> ();
		AS.playOnAwake = false;
		if (clipsOnAwake != null) {
			playSound(clipsOnAwake);
		}
	}

	/// <summary>
	/// The string "Sounds/Laugh/;a,b" loads "Sounds/Laugh/a" and "Sounds/Laugh/b". Each name is
	/// appended straight after the path with no separator and with any spaces kept, so the path
	/// part must end in a slash. Only the text before the first semicolon and between the first and
	/// second semicolons is used.
	/// </summary>
	private void playSound(string path){
		// Si la cadena contiene [;] en el path hay que seleccionar un sonido aleatoriamente
		if (path.Contains (";")) {
			string clipsString = path.Split(';')[1];
			path = path.Split(';')[0];
			int numClips = clipsString.Split(',').Length;
			AudioClip[] clips = new AudioClip[numClips];
			for (int i=0; i<numClips; i++) {
				clips [i] = Resources.Load (path + (clipsString.Split (',')[i])) as AudioClip;
			}
			if (clips.Length > 0){
				// Random.Range with ints excludes the upper bound, so with three clips the index
				// is 0, 1 or 2.
				int random = Random.Range (0, clips.Length);
				AS.clip = clips[random];
				AS.Play ();
			}
				
		} else {	// Sonido sin aleatoriedad
			AudioClip clip = Resources.Load (path) as AudioClip;
			if (clip != null){
					AS.clip = clip;
					AS.Play ();
			}
		}

	}

}
