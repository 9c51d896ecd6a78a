using System;
using UnityEngine;
using JALVIVIK.Avatar;
using JALVIVIK.Avatar.Animation;
using Xunit;

namespace JALVIVIK.Tests
{
    public class AvatarTests : SceneTest
    {
        private static LocoAvatar CreatePlayer()
        {
            foreach (string axis in new[] { LocoAvatar.moveAxis, LocoAvatar.turnAxis, LocoAvatar.strafeAxis, LocoAvatar.runButton })
            {
                Host.SetAxis(axis, 0);
            }
            return CreateAvatar(CPAvatar.AIType.PLAYER, CreateCharacter("Hero"));
        }

        [Fact]
        public void PlayerWalksRunsEasesBackTurnsAndStrafes()
        {
            LocoAvatar player = CreatePlayer();
            Animator animator = player.character.GetComponent<Animator>();

            Host.SetAxis(LocoAvatar.moveAxis, 1);
            Host.Step(50);
            Assert.Equal(1f, animator.GetFloat("Speed"), 3);
            Assert.False(animator.GetBool("Run"));
            Assert.InRange(player.character.transform.position.z, 0.5f, 1f);
            Assert.InRange(Vector3.Distance(player.transform.position, player.character.transform.position), 0f, 0.05f);

            Host.SetAxis(LocoAvatar.runButton, 1);
            Host.Step(30);
            Assert.Equal(2f, animator.GetFloat("Speed"), 3);
            Assert.True(animator.GetBool("Run"));

            Host.SetAxis(LocoAvatar.runButton, 0);
            Host.Step(10);
            Assert.InRange(animator.GetFloat("Speed"), 1.2f, 1.9f);
            Assert.False(animator.GetBool("Run"));

            Host.SetAxis(LocoAvatar.turnAxis, 1);
            Host.SetAxis(LocoAvatar.strafeAxis, -1);
            Host.Step(10);
            Assert.Equal(1f, player.avatarMale.Direction, 3);
            Assert.InRange(animator.GetFloat("Direction"), 0.1f, 0.9f);
            Assert.Equal(-0.4f, animator.GetFloat("Strafe"), 3);
        }

        [Fact]
        public void MissingAxisIsLoggedAndReadsZeroWhileTheOthersWork()
        {
            Host.SetAxis(LocoAvatar.moveAxis, 1);
            Host.SetAxis(LocoAvatar.turnAxis, 0);
            Host.SetAxis(LocoAvatar.runButton, 0);
            LocoAvatar player = null;

            string log = Capture(() => player = CreateAvatar(CPAvatar.AIType.PLAYER, CreateCharacter("Hero")));
            Host.Step(10);

            Assert.Contains("Missing Strafe axis", log);
            Assert.DoesNotContain("Missing Vertical axis", log);
            Assert.Equal(0.4f, player.avatarMale.Speed, 3);
            Assert.Equal(0f, player.avatarMale.Strafe);
        }

        [Fact]
        public void AvatarSwitchesKindBindsCharactersPlacesAndShowsThem()
        {
            LocoAvatar avatar = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Hero"));
            AvatarMaleAnimator male = avatar.avatarMale;
            AvatarFemaleAnimator female = avatar.avatarFemale;
            Assert.Equal("AvatarMale(Clone)", male.controller.name);
            Assert.Equal("AvatarFemale(Clone)", female.controller.name);
            Assert.Equal(2f, female.runSpeed);
            Assert.Equal(1f, female.walkSpeed);
            Assert.True(male.enabled);

            avatar.SetType(CPAvatar.AnimType.FEMALE);
            Animator animator = avatar.character.GetComponent<Animator>();
            Assert.False(male.enabled);
            Assert.True(female.enabled);
            Assert.Same(animator, female.animator);
            Assert.Same(female.controller, animator.runtimeAnimatorController);

            GameObject other = CreateCharacter("Other");
            other.SetActive(false);
            avatar.SetCharacter(other);
            Assert.True(other.activeSelf);
            Assert.Same(other.GetComponent<Animator>(), female.animator);
            Assert.Throws<ArgumentNullException>(() => avatar.SetCharacter(new GameObject("NoAnimator")));
            avatar.SetCharacter(other);

            Transform spot = new GameObject("Spot").transform;
            spot.position = new Vector3(3, 0, 4);
            avatar.SetTransform(spot);
            Assert.Equal(spot.position, avatar.transform.position);
            Assert.Equal(spot.position, other.transform.position);

            avatar.enabled = false;
            Assert.False(other.activeSelf);
            avatar.enabled = true;
            Assert.True(other.activeSelf);

            LocoAvatar late = CreateAvatar(CPAvatar.AIType.NPC, null);
            late.SetType(CPAvatar.AnimType.FEMALE);
            late.SetCharacter(CreateCharacter("Late"));
            Assert.True(late.avatarFemale.enabled);
            Assert.Same(late.character.GetComponent<Animator>(), late.avatarFemale.animator);
        }

        [Fact]
        public void ParametersStepByTheirSensitivityAndJumpToTheBound()
        {
            LocoAnimator animator = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Hero")).avatarMale;

            animator.SetFloat("Speed", 1);
            Assert.Equal(0.04f, animator.Speed, 3);
            animator.SetFloat("Speed", 5);
            Assert.Equal(2f, animator.Speed);
            animator.SetFloat("Speed", 0);
            Assert.Equal(1.96f, animator.Speed, 3);
            animator.SetFloat("Speed", -5);
            Assert.Equal(-2f, animator.Speed);
            animator.SetFloat("Direction", 0.5f);
            Assert.Equal(0.1f, animator.Direction, 3);
            animator.SetFloat("Strafe", -1);
            Assert.Equal(-0.04f, animator.Strafe, 3);
        }

        [Fact]
        public void StopZeroesSitDownDampsAndResetClears()
        {
            LocoAnimator animator = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Hero")).avatarMale;
            animator.SetFloat("Speed", 5);
            animator.SetFloat("Direction", 5);

            animator.SitDown = true;
            Assert.Equal(1.96f, animator.Speed, 3);
            Assert.Equal(0.9f, animator.Direction, 3);

            animator.SetBool("Run", true);
            animator.SetBool("Stop", true);
            Assert.Equal(0f, animator.Speed);
            Assert.Equal(0f, animator.Direction);

            animator.SetFloat("Strafe", 5);
            animator.Reset();
            Assert.False(animator.Run);
            Assert.False(animator.Stop);
            Assert.Equal(0f, animator.Strafe);
        }

        [Fact]
        public void SwitchIsFlaggedWhenDirectionSwingsBackTowardZeroPastTheLimit()
        {
            LocoAvatar avatar = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Hero"));
            Animator animator = avatar.character.GetComponent<Animator>();

            avatar.avatarMale.SetFloat("Direction", 5);
            Host.Step(1);
            Assert.False(animator.GetBool("Switch"));

            avatar.avatarMale.SetFloat("Direction", 0);
            avatar.avatarMale.SetFloat("Direction", 0);
            avatar.avatarMale.SetFloat("Direction", 0);
            Host.Step(1);
            Assert.True(animator.GetBool("Switch"));

            avatar.avatarMale.SetFloat("Direction", 0);
            Host.Step(1);
            Assert.False(animator.GetBool("Switch"));
        }

        [Fact]
        public void LookAroundSitDownAndAlertReachTheAnimatorAndUnknownNamesAreLogged()
        {
            LocoAvatar avatar = CreateAvatar(CPAvatar.AIType.NPC, CreateCharacter("Hero"));
            Animator animator = avatar.character.GetComponent<Animator>();

            avatar.avatarMale.SetFloat("LookAround", 3);
            avatar.avatarMale.SitDown = true;
            avatar.avatarMale.Alert = true;
            Host.Step(1);
            string log = Capture(() => avatar.avatarMale.SetBool("Jump", true));

            Assert.Equal(3f, animator.GetFloat("LookAround"));
            Assert.True(animator.GetBool("SitDown"));
            Assert.True(animator.GetBool("Alert"));
            Assert.Contains("Invalid parameter:Jump", log);
        }
    }
}
