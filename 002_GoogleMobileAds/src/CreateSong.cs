/*
 * Button handler that swaps the custom choreography list for the song picker.
 */
using UnityEngine;

public class CreateSong : MonoBehaviour
{
	public void createSong ()
	{
		ChoreographyListSelect.choreographyListSelect.render (false);
		ChoreographySongSelect.choreographySongSelect.render (true);
	}
}
