using UnityEngine;
using JALVIVIK.Avatar;
using JALVIVIK.AvatarDemo;

namespace JALVIVIK.Example
{
    /// <summary>
    /// Builds the demo scene from the project's classes, as a scene load would: objects whose
    /// components read their fields in Awake or OnEnable are built inactive and activated once
    /// their fields are set.
    /// </summary>
    public class DemoScene
    {
        public GameController game;
        public LocoAvatar player;
        public CharacterList characterList;
        public CameraController cameras;
        public FollowCam followCam;
        public LookAtCam lookAtCam;
        public Transform startPoint;
        public Door door;
        public LocoAvatar guard;
        public Patrol patrol;

        public DemoScene()
        {
            // The Input Manager's axes, defined before the player checks them in OnEnable.
            foreach (string axis in new[] { LocoAvatar.moveAxis, LocoAvatar.turnAxis, LocoAvatar.strafeAxis, LocoAvatar.runButton })
            {
                Host.SetAxis(axis, 0);
            }

            // First in the scene, so that it hands the cameras their target before they start.
            game = Create("AvatarDemo", null, Vector3.zero).AddComponent<GameController>();

            Transform avatars = Create("Avatars", null, Vector3.zero).transform;
            GameObject playerObject = Create("Player", avatars, Vector3.zero);
            playerObject.SetActive(false);
            player = playerObject.AddComponent<LocoAvatar>();
            player.aiType = CPAvatar.AIType.PLAYER;
            playerObject.SetActive(true);

            GameObject characters = Create("Characters", null, Vector3.zero);
            characters.SetActive(false);
            characterList = characters.AddComponent<CharacterList>();
            foreach (string name in new[] { "Male", "Female" })
            {
                GameObject character = Create(name, characters.transform, new Vector3(0, 0, -3));
                character.SetActive(false);
                character.AddComponent<Animator>();
                character.AddComponent<Collider>();
            }
            characters.SetActive(true);

            GameObject camerasObject = Create("Cameras", null, Vector3.zero);
            cameras = camerasObject.AddComponent<CameraController>();
            GameObject followCamera = Create("FollowCamera", camerasObject.transform, Vector3.zero);
            followCamera.AddComponent<Camera>();
            followCamera.AddComponent<AudioListener>();
            followCam = followCamera.AddComponent<FollowCam>();
            followCam.distance = new Vector3(0, 2, -4);
            GameObject lookAtCamera = Create("LookAtCamera", camerasObject.transform, new Vector3(6, 3, 3));
            lookAtCamera.AddComponent<Camera>();
            lookAtCamera.AddComponent<AudioListener>();
            lookAtCam = lookAtCamera.AddComponent<LookAtCam>();

            startPoint = Create("StartPoint", null, Vector3.zero).transform;
            door = Create("Door", null, new Vector3(0, 0, 8)).AddComponent<Door>();

            GameObject guardObject = Create("Guard", avatars, Vector3.zero);
            guardObject.SetActive(false);
            guard = guardObject.AddComponent<LocoAvatar>();
            guard.aiType = CPAvatar.AIType.NPC;
            guard.character = Create("GuardCharacter", null, new Vector3(8, 0, 0));
            guard.character.AddComponent<Animator>();
            patrol = guardObject.AddComponent<Patrol>();
            patrol.mode = Patrol.PatrolMode.LOOP;
            patrol.waypoints = new[]
            {
                Create("Waypoint1", null, new Vector3(8, 0, 2)).transform,
                Create("Waypoint2", null, new Vector3(10, 0, 2)).transform,
                Create("Waypoint3", null, new Vector3(10, 0, 0)).transform
            };
            guardObject.SetActive(true);

            game.player = player;
            game.characterList = characterList;
            game.startPoint = startPoint;
            game.followCam = followCam;
            game.lookAtCam = lookAtCam;
        }

        private static GameObject Create(string name, Transform parent, Vector3 position)
        {
            GameObject created = new GameObject(name);
            created.transform.parent = parent;
            created.transform.position = position;
            return created;
        }
    }
}
