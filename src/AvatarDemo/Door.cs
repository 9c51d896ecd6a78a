/*
 * Trigger that sends the demo back to the start screen when the player's character enters it.
 * Objects are looked up by scene path on each entry, and the entering collider is matched by name.
 */
using UnityEngine;
using JALVIVIK.Avatar;

namespace JALVIVIK.AvatarDemo
{
    public class Door : MonoBehaviour 
	{
		// Activate the Main game.
		private LocoAvatar avatar;
		private GameController game;


		void OnTriggerEnter (Collider other) {
			avatar= GameObject.Find("/Avatars/Player")?.GetComponent<LocoAvatar>();
			game=GameObject.Find("/AvatarDemo")?.GetComponent<GameController>();
			if(avatar==null || game==null){
				Debug.LogError("Missing objects!! Please check the location of them!");
				return;
			}

			if(avatar.character.name==other.name){
				game.SwitchScreen(GameController.Screens.START);
			}
		}
	}
}
