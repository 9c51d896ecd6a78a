/*
 * Tests the example demo scene from end to end. The base constructor empties the scene, and then
 * each test builds a fresh DemoScene. Each test drives the scene with Host steps, button clicks or
 * axis input. It then checks the player's character, the follow and look-at cameras, the character
 * list or the door.
 */
using System;
using System.Linq;
using UnityEngine;
using JALVIVIK.Avatar;
using JALVIVIK.AvatarDemo;
using JALVIVIK.Example;
using Xunit;

namespace JALVIVIK.Tests
{
    /// <summary>
    /// The demo scene that the example builds.
    /// </summary>
    public class DemoTests : SceneTest
    {
        private readonly DemoScene scene;

        public DemoTests()
        {
            scene = new DemoScene();
        }

        [Fact]
        public void StartGivesThePlayerTheChosenCharacterAtTheStartPoint()
        {
            // One step is taken first, because every assertion below is about the state after
            // start-up.
            Host.Step(1);

            // The expected character is found by using the game's character index into the
            // character list's Animators.
            GameObject chosen = scene.characterList.Animators[scene.game.character].gameObject;
            Assert.Same(chosen, scene.player.character);
            Assert.True(chosen.activeSelf);
            Assert.Same(chosen.GetComponent<Animator>(), scene.player.avatarMale.animator);
            Assert.Equal(scene.startPoint.position, chosen.transform.position);
            // The follow camera is expected to sit at the character's position plus its fixed
            // distance offset.
            Assert.Equal(chosen.transform.position + scene.followCam.distance, scene.followCam.transform.position);
        }

        [Fact]
        public void CamerasSwitchWithTheButtonAndOnlyTheActiveOneListens()
        {
            Camera follow = scene.followCam.GetComponent<Camera>();
            Camera lookAt = scene.lookAtCam.GetComponent<Camera>();
            Host.Step(1);
            Assert.True(follow.enabled);
            Assert.False(lookAt.enabled);
            Assert.True(follow.GetComponent<AudioListener>().enabled);
            Assert.False(lookAt.GetComponent<AudioListener>().enabled);

            // Each click moves on by one camera, so the second click returns to the follow camera.
            // Only the selected camera and its AudioListener are expected to be enabled.
            Host.Click("Next camera");
            Host.Step(1);
            Assert.Same(lookAt, scene.cameras.myCamera);
            Assert.False(follow.enabled);
            Assert.False(follow.GetComponent<AudioListener>().enabled);
            Assert.True(lookAt.GetComponent<AudioListener>().enabled);

            Host.Click("Next camera");
            Host.Step(1);
            Assert.Same(follow, scene.cameras.myCamera);
            // SetCamera(1) followed by SetCamera(2) is expected to leave the look-at camera
            // selected and enabled.
            scene.cameras.SetCamera(1);
            scene.cameras.SetCamera(2);
            Assert.Same(lookAt, scene.cameras.myCamera);
            Assert.True(lookAt.enabled);

            // A zoom of -10 is expected to leave the field of view at exactly 50.
            scene.cameras.Zoom(-10);
            Assert.Equal(50f, lookAt.fieldOfView);
        }

        [Fact]
        public void CamerasTrackTheWalkingCharacter()
        {
            // The move axis is held at 1 for 50 frames, so the character should have walked past z
            // = 0.5.
            Host.SetAxis(LocoAvatar.moveAxis, 1);
            Host.Step(50);

            Vector3 character = scene.player.character.transform.position;
            Assert.True(character.z > 0.5f);
            Assert.Equal(character + scene.followCam.distance, scene.followCam.transform.position);
            Transform camera = scene.lookAtCam.transform;
            Vector3 toCharacter = character - camera.position;
            // This scales the camera's forward direction to the distance to the character. It
            // matches toCharacter only if the camera points straight at the character, within
            // 0.001.
            Vector3 facing = camera.rotation * Vector3.forward * Vector3.Distance(character, camera.position);
            Assert.InRange(Vector3.Distance(facing, toCharacter), 0f, 0.001f);
        }

        [Fact]
        public void CamerasLogWhenTheyStartWithoutATarget()
        {
            // Reset clears the scene that the constructor built, so the lone camera has nothing to
            // find as a target.
            Host.Reset();
            GameObject camera = new GameObject("Lonely");
            camera.AddComponent<Camera>();
            camera.AddComponent<FollowCam>();
            camera.AddComponent<LookAtCam>();

            // LateUpdate then assumes a target.
            string log = Capture(() => Assert.Throws<NullReferenceException>(() => Host.Step(1)));

            // Splitting on the message gives one more piece than there are matches, so 2 means the
            // message appeared twice.
            Assert.Equal(2, log.Split("No target found:Lonely").Length - 1);
        }

        [Fact]
        public void CharacterListHoldsTheInactiveCharacters()
        {
            // The names are checked in order, and every character in the list is expected to start
            // inactive.
            Assert.Equal(new[] { "Male", "Female" }, scene.characterList.Animators.Select(animator => animator.name));
            Assert.All(scene.characterList.Animators, animator => Assert.False(animator.gameObject.activeSelf));
        }

        [Fact]
        public void DoorSendsOnlyThePlayersCharacterBackToTheStart()
        {
            Host.SetAxis(LocoAvatar.moveAxis, 1);
            Host.Step(100);
            Transform character = scene.player.character.transform;
            Vector3 walked = character.position;

            // A collider on an unrelated object must leave the walked position unchanged.
            scene.door.gameObject.SendMessage("OnTriggerEnter", new GameObject("Stone").AddComponent<Collider>());
            Assert.Equal(walked, character.position);

            // Only the player's own collider is expected to move the character back to the start
            // point.
            scene.door.gameObject.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
            Assert.Equal(scene.startPoint.position, character.position);
        }
    }
}
