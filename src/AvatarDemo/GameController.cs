using UnityEngine;
using JALVIVIK.Avatar;

namespace JALVIVIK.AvatarDemo
{
    /// <summary>
    /// Switches the demo between its screens. Sits on the root object "AvatarDemo", where Door
    /// looks for it.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public enum Screens
        {
            START
        }

        public LocoAvatar player;
        public CharacterList characterList;
        /// <summary>
        /// The chosen character: an index into characterList.Animators.
        /// </summary>
        public int character;
        public Transform startPoint;
        public FollowCam followCam;
        public LookAtCam lookAtCam;

        void Start()
        {
            SwitchScreen(Screens.START);
        }

        public void SwitchScreen(Screens screen)
        {
            switch (screen)
            {
                case Screens.START:
                    {
                        // The chosen character becomes the player's and is placed at the start
                        // point; SetTransform comes after SetCharacter so that the character moves too.
                        GameObject chosen = characterList.Animators[character].gameObject;
                        player.SetCharacter(chosen);
                        player.SetTransform(startPoint);
                        followCam.SetTarget(chosen.transform);
                        lookAtCam.SetTarget(chosen.transform);
                        break;
                    }
            }
        }
    }
}
