using System;
using System.IO;
using UnityEngine;
using JALVIVIK.Avatar;
using Xunit;

// The engine stand-in holds one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALVIVIK.Tests
{
    /// <summary>
    /// Empties the scene before each test and builds avatars as a scene does.
    /// </summary>
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            Host.Reset();
        }

        protected static GameObject CreateCharacter(string name)
        {
            GameObject character = new GameObject(name);
            character.AddComponent<Animator>();
            return character;
        }

        /// <summary>
        /// A LocoAvatar whose fields are set before it wakes, as the Inspector sets them.
        /// </summary>
        protected static LocoAvatar CreateAvatar(CPAvatar.AIType type, GameObject character)
        {
            GameObject avatarObject = new GameObject("Avatar");
            avatarObject.SetActive(false);
            LocoAvatar avatar = avatarObject.AddComponent<LocoAvatar>();
            avatar.aiType = type;
            avatar.character = character;
            avatarObject.SetActive(true);
            return avatar;
        }

        /// <summary>
        /// What the engine's log printed while action ran.
        /// </summary>
        protected static string Capture(Action action)
        {
            TextWriter output = Console.Out;
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetError(error);
            }
            return log.ToString();
        }
    }
}
