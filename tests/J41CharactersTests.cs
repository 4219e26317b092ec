/*
 * Drives a character through head aiming, an IK hand reach and turn states, with each animator
 * state acting through a state behaviour. The first stage runs an action list for the head and
 * hand targets. The later stages switch animator states directly and check that the hand weight,
 * turn speed and canMove follow the state that is active.
 */
using AC;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class J41CharactersTests : EngineTest
{
    /// <summary>
    /// Builds a symmetric limit from -a to +a degrees.
    /// </summary>
    static HeadIK.AngleInterval Limit(float a) { return new HeadIK.AngleInterval { min = -a, max = a }; }

    [Fact]
    public void HeadAimsHandTakesAndTurnsLockMovement()
    {
        GameObject hero = new GameObject("Hero");
        Animator animator = hero.AddComponent<Animator>();
        Char character = hero.AddComponent<Char>();
        hero.AddComponent<RotateAngleAffector>();
        HeadIK head = hero.AddComponent<HeadIK>();
        head.headBone = new GameObject("Head").transform;
        head.headBone.SetParent(hero.transform, false);
        // x and z are left free, while y is clamped to ±45 so the first aim hits the limit.
        head.x = head.z = Limit(180);
        head.y = Limit(45);
        BipedalHandIK hand = hero.AddComponent<BipedalHandIK>();
        hand.ik = hero.AddComponent<CCDIK>();
        hand.moveFix = hero.AddComponent<BoneMove>();
        hand.moveFix.enabled = false;
        hand.moveFix.bone = new GameObject("Bone").transform;
        hand.moveFix.bone.localRotation = Quaternion.Euler(0, 0, 30);
        hand.moveFix.forearm = new GameObject("Forearm").transform;
        TakeState take = new TakeState { curve = AnimationCurve.Linear(0, 0, 1, 1) };
        animator.AddState("Idle", 1);
        animator.AddState("Take", 1, take);
        animator.AddState("Turn", 1, new TurnLocker());
        animator.AddState("Walk", 1, new TurnUnlocker());
        GameObject above = new GameObject("Lamp"), cup = new GameObject("Cup");
        above.transform.position = new Vector3(0, 10, 0);
        cup.transform.position = new Vector3(1, 1, 5);
        ActionList look = hero.AddComponent<ActionList>();
        look.actions.Add(new IKLookAction { headIK = head, target = above.transform });
        look.actions.Add(new IKTakeAction { target = cup });
        look.Interact();
        // Set before the step so the rotate affector can copy it into the animator's RotateAngle
        // parameter.
        character.angleToTargetLeft = 40;
        Host.Step();
        // 315 is -45 in Unity's 0–360 Euler range, which is the y limit set above.
        Assert.Equal(315f, head.headBone.localEulerAngles.y, 0.01f);
        Assert.Equal(40f, animator.GetFloat("RotateAngle"));
        Assert.Equal(30f, character.angleToZeroTurn);

        // Widening y to ±180 lets the head reach the cup fully, which the up-vector check below
        // relies on.
        head.y = Limit(180);
        head.target = cup.transform;
        animator.Play("Take");
        // moveFix is enabled as soon as Take is entered, before any frame runs.
        Assert.True(hand.moveFix.enabled);
        Host.Step();
        // The forearm turns after one step, and the bone below should then combine its starting
        // 30° z with this 20° x.
        hand.moveFix.forearm.localRotation = Quaternion.Euler(20, 0, 0);
        // With the step above, about half of the one-second Take state has passed, and the linear
        // curve maps that to the 0.5 weight checked below.
        Host.Run(0.48f);
        Assert.True((head.headBone.up - (cup.transform.position - head.headBone.position).normalized).magnitude < 0.001f);
        Assert.Equal(cup.transform.position, hand.ik.solver.IKPosition);
        Assert.Equal(0.5f, hand.ik.solver.IKPositionWeight, 0.001f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 30) * Quaternion.Euler(20, 0, 0), hand.moveFix.bone.localRotation) < 0.01f);

        animator.Play("Turn");
        Host.Step();
        // Leaving Take turns the bone fix off and drops the IK weight straight to 0.
        Assert.False(hand.moveFix.enabled);
        Assert.Equal(0f, hand.ik.solver.IKPositionWeight);
        Assert.Equal(2f, character.turnSpeed);
        Assert.False(character.canMove);
        // Walk restores turn speed and movement as soon as Play is called, with no step in
        // between.
        animator.Play("Walk");
        Assert.Equal(7.5f, character.turnSpeed);
        Assert.True(character.canMove);
        animator.Play("Turn");
        // With only 3° left to turn, the step does not lock movement, unlike the 40° case above.
        character.angleToTargetLeft = 3;
        Host.Step();
        Assert.True(character.canMove);
        // Restarting Turn at time 0 and then switching to Idle must still leave the character able
        // to move.
        animator.Play("Turn", 0, 0);
        animator.Play("Idle");
        Assert.True(character.canMove);
        Assert.Empty(Host.Errors);
    }
}
