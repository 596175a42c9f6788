/*
 * Runs more gimmicks inside a live Game. Each is built under the noodle's current area, except the
 * PowerGaugeShot already in the scene, with private fields set before start-up. Each is then
 * driven by drags, taps and collision or trigger messages. Euler angles are read back in Unity's
 * 0–360 range, so 340 stands for −20. Launch velocities match the gimmick's force applied to the
 * noodle for one 1/60 s step.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTestsB
{
    /// <summary>
    /// The noodle's Rigidbody and Collider, fetched anew on each use.
    /// </summary>
    static Rigidbody Rb => Somen.Instance.GetComponent<Rigidbody>();
    static Collider Col => Somen.Instance.GetComponent<Collider>();

    static void Game()
    {
        TestHost.PlayGame();
        // One frame lets the game's start-up run before the test builds anything.
        Player.RunFrames(1);
    }

    // A Game in play with a T (and the other components) built in the noodle's area, set up before its Awake.
    static T Play<T>(Action<T> set, params Type[] types) where T : Component
    {
        Game();
        T g = null;
        Player.Build(() =>
        {
            // The object is named after T and parented to MapManager's current area checker, with
            // T added after the other types. set runs inside the build only when it is not null.
            g = GameScenes.Make(typeof(T).Name, MapManager.Instance.CurrentAreaChecker.transform, types.Append(typeof(T)).ToArray()).GetComponent<T>();
            set?.Invoke(g);
        });
        Player.RunFrames(2);
        return g;
    }

    static GameObject Child(Component p, string n, params Type[] t) => GameScenes.Make(n, p.transform, t);
    static void F(object o, string f, object v) => Player.SetField(o, f, v);
    /// <summary>
    /// Passes when the difference is shorter than 0.01; the message prints both vectors with three
    /// decimals.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 0.01f, e.ToString("F3") + " != " + a.ToString("F3"));
    static void Hit(Component g) => g.SendMessage("OnCollisionEnter", new Collision(Somen.Instance.gameObject, Vector3.zero));
    static void Enter(Component g) => g.SendMessage("OnTriggerEnter", Col);
    static Vector2 V(float x, float y) => new Vector2(x, y);

    static GameObject Ceil(Component g)
    {
        // The ceiling starts inactive and is stored in _ceiling, so a test can see the gimmick
        // switch it on.
        var c = Child(g, "Ceiling");
        c.SetActive(false);
        F(g, "_ceiling", c);
        return c;
    }

    // Presses, moves by each step a frame, releases; no steps is a tap.
    static void Drag(params Vector2[] steps)
    {
        // Steps add up from (320, 568), so V(160, 0), V(40, 0) ends 200 px right. The release
        // happens at the last point, and any exception fails the gesture at once.
        var p = V(320, 568);
        Input.SetPointer(p, true);
        Player.RunFrames(1);
        foreach(var s in steps)
        {
            Input.SetPointer(p += s, true);
            Player.RunFrames(1);
        }
        Input.SetPointer(p, false);
        Player.RunFrames(1);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PiercedFloorTiltsZWithinLimitsKeepingXAndShowsCeilingOnHit()
    {
        GameObject c = null;
        var g = Play<PiercedFloor>(p =>
        {
            p.transform.localEulerAngles = new Vector3(30, 0, 0);
            F(p, "_angleLimitMin", -20f);
            F(p, "_angleLimitMax", 20f);
            c = Ceil(p);
        }, typeof(Rigidbody));
        // Dragging left raises z by 0.1° a pixel, so −100 px gives 10°, while x stays at its
        // preset 30°.
        Drag(V(-100, 0));
        Near(new Vector3(30, 0, 10), g.transform.localEulerAngles);
        // Another −200 px would reach 30°, so z stops at the 20° limit. Then +600 px heads for
        // −40° and stops at −20°, read back as 340.
        Drag(V(-200, 0));
        Near(new Vector3(30, 0, 20), g.transform.localEulerAngles);
        Drag(V(600, 0));
        Near(new Vector3(30, 0, 340), g.transform.localEulerAngles);
        Hit(g);
        Assert.True(c.activeSelf);
    }

    [Fact]
    public void PowerGaugeShotCatchesBouncesGaugeLaunchesShapedAndRearms()
    {
        Game();
        // This test uses the PowerGaugeShot already in the Game scene rather than building one.
        var g = GameObject.FindObjectOfType<PowerGaugeShot>();
        var c = g.GetComponent<Collider>();
        // Entry sets the noodle's velocity to (−2, −2, 0) and turns the gimmick's collider off.
        Enter(g);
        Near(new Vector3(-2, -2, 0), Rb.velocity);
        Assert.False(c.enabled);
        Player.RunSeconds(0.8f);
        // The gauge reads 0.8 after 0.8 s and again 25 frames later.
        Assert.Equal(0.8f, g.PowerRate, 0.001f);
        Player.RunFrames(25);
        Assert.Equal(0.8f, g.PowerRate, 0.001f);
        // force (0, 300, 600) * (0.5 + 0.3 * 0.2) for one fixed step
        Drag();
        // The shaped force adds (0, 2.8, 5.6) to (−2, −2, 0), so y becomes 0.8.
        Near(new Vector3(-2, 0.8f, 5.6f), Rb.velocity);
        Player.RunSeconds(0.95f);
        // The collider returns between 0.95 and 1.05 s after the shot, ready for a second catch.
        Assert.False(c.enabled);
        Player.RunSeconds(0.1f);
        Assert.True(c.enabled);
        Enter(g);
        Player.RunSeconds(0.35f);
        Drag();
        // (−2, 0.5, 5) is the catch's (−2, −2, 0) plus (0, 2.5, 5), the force at a factor of 0.5.
        Near(new Vector3(-2, 0.5f, 5), Rb.velocity);
    }

    [Fact]
    public void PullingFireGimmickPullsPlateScalesSpringAndFiresOnRelease()
    {
        GameObject plate = null, spring = null;
        var g = Play<PullingFireGimmick>(p =>
        {
            // The plate's tween is disabled and points back to the plate's start at z 1.89, over
            // 0.5 s.
            plate = Child(p, "Plate", typeof(BoxCollider), typeof(TweenPosition));
            plate.transform.localPosition = new Vector3(0, 0, 1.89f);
            var t = plate.GetComponent<TweenPosition>();
            t.enabled = false;
            t.to = plate.transform.localPosition;
            t.duration = 0.5f;
            spring = Child(p, "Spring");
            F(p, "_plate", plate);
            F(p, "_spring", spring);
        });
        // A landing parents the noodle to the plate.
        Hit(g);
        Assert.Same(plate.transform, Somen.Instance.transform.parent);
        // A 50 px pull scales the spring to z 0.5387. On release the noodle goes back to the root
        // with a launch velocity. The plate's collider is off until after the tween and on again
        // by 0.6 s.
        Drag(V(0, 50));
        Assert.Equal(0.5387f, spring.transform.localScale.z, 0.001f);
        Assert.Same(g.transform.root, Somen.Instance.transform.parent);
        Near(new Vector3(0, 1.079f, 1.349f), Rb.velocity);
        Assert.False(plate.GetComponent<Collider>().enabled);
        Player.RunSeconds(0.6f);
        Assert.True(plate.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void RotationTunnelTurnsXByDragAndSetsSpeedAxisWhileInside()
    {
        var g = Play<RotationTunnel>(r => { F(r, "_speed", 7f); F(r, "_speedDirection", 1); }, typeof(Rigidbody));
        // Dragging turns x by 0.5° a pixel, so 40 px gives 20°.
        Drag(V(40, 0));
        Near(new Vector3(20, 0, 0), g.transform.eulerAngles);
        // Past vertical the drag keeps turning the same way.
        Drag(V(160, 0), V(40, 0));
        // The total is 20 + 100 = 120°. Euler angles would show that as x 60 with y and z 180, so
        // the rotated up vector is checked instead: (0, cos 120°, sin 120°).
        Near(new Vector3(0, -0.5f, 0.866f), g.transform.rotation * Vector3.up);
        Rb.velocity = new Vector3(1, 2, 3);
        g.SendMessage("OnTriggerStay", Col);
        // While the noodle is inside, its x velocity becomes _speed 7, along the axis
        // _speedDirection 1 picks; y and z stay.
        Near(new Vector3(7, 2, 3), Rb.velocity);
    }

    [Fact]
    public void SeesawClampsBarToTenDegreesAndShowsCeilingOnEnter()
    {
        GameObject c = null, bar = null;
        var g = Play<Seesaw>(s =>
        {
            bar = Child(s, "Bar", typeof(Rigidbody));
            F(s, "_barRigidbody", bar.GetComponent<Rigidbody>());
            c = Ceil(s);
        });
        // The bar turns 0.1° on x a pixel, so 50 px gives 5°. The next +80 and −300 px push it
        // past each side, and it ends at the −10° limit, read as 350.
        Drag(V(50, 0));
        Near(new Vector3(5, 0, 0), bar.transform.localEulerAngles);
        Drag(V(80, 0), V(-300, 0));
        Near(new Vector3(350, 0, 0), bar.transform.localEulerAngles);
        Enter(g);
        Assert.True(c.activeSelf);
    }

    [Fact]
    public void SetSpeedTriggerSetsVelocityOnceAndTurnsItsColliderOff()
    {
        var g = Play<SetSpeedTrigger>(s => F(s, "_velocity", new Vector3(0, -5, 8)), typeof(BoxCollider));
        Rb.velocity = Vector3.one;
        // The velocity is replaced, not added to. The collider is turned off, so it applies once.
        Enter(g);
        Near(new Vector3(0, -5, 8), Rb.velocity);
        Assert.False(g.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void SwipeRotationGimmickTurnsYByDragAndShowsCeilingAfterHit()
    {
        GameObject c = null;
        var g = Play<SwipeRotationGimmick>(s => c = Ceil(s), typeof(Rigidbody));
        // Dragging right turns y the other way: 40 px gives −10°, read as 350.
        Drag(V(40, 0));
        Near(new Vector3(0, 350, 0), g.transform.eulerAngles);
        Hit(g);
        // The ceiling appears between 0.15 and 0.25 s after the hit.
        Player.RunSeconds(0.15f);
        Assert.False(c.activeSelf);
        Player.RunSeconds(0.1f);
        Assert.True(c.activeSelf);
    }

    [Fact]
    public void SwipeTiltGimmickTiltsReversedWithinLimits()
    {
        var g = Play<SwipeTiltGimmick>(s =>
        {
            F(s, "_angleLimitMin", V(-10, -20));
            F(s, "_angleLimitMax", V(10, 20));
            F(s, "_isReverse", true);
        }, typeof(Rigidbody));
        // With _isReverse, 50 px up gives −5° on x and 30 px right gives 3° on z, both at 0.1° a
        // pixel.
        Drag(V(30, 50));
        Near(new Vector3(355, 0, 3), g.transform.localEulerAngles);
        // −500 px each way would give 45° on x and −47° on z. They stop at 10 and −20 (read as
        // 340): x takes the limits' first component, z the second.
        Drag(V(-500, -500));
        Near(new Vector3(10, 0, 340), g.transform.localEulerAngles);
    }

    [Fact]
    public void SwipeTurnOverGimmickSpinsThenSnapsAndLocksNearZero()
    {
        GameObject tip = null, mid = null;
        var mat = new PhysicMaterial("NoFriction");
        var g = Play<SwipeTurnOverGimmick>(s =>
        {
            s.transform.localEulerAngles = new Vector3(0, 90, 0);
            tip = Child(s, "Tip", typeof(BoxCollider), typeof(TweenPosition), typeof(TweenRotation));
            tip.GetComponent<TweenPosition>().enabled = tip.GetComponent<TweenRotation>().enabled = false;
            mid = Child(s, "Center", typeof(BoxCollider));
            mid.GetComponent<Collider>().enabled = false;
            F(s, "_tip", tip);
            F(s, "_centerCollider", mid.GetComponent<Collider>());
            F(s, "_noFrictionFloor", mat);
        }, typeof(Rigidbody));
        var rb = g.GetComponent<Rigidbody>();
        // At 90°, a 10 px right drag spins it with an angular velocity of −2 on y.
        Drag(V(10, 0));
        Near(new Vector3(0, -2, 0), rb.angularVelocity);
        g.transform.localEulerAngles = new Vector3(0, 270, 0);
        // From 270°, a left drag leaves it snapped to 180° instead of spinning.
        Drag(V(-10, 0));
        Near(new Vector3(0, 180, 0), g.transform.localEulerAngles);
        // A few degrees from 0 it is pinned at 0 in the next frame. The tip collider goes off, the
        // center collider comes on with the no-friction material, the tip's tweens start, and
        // later drags no longer spin it.
        g.transform.localEulerAngles = new Vector3(0, 3, 0);
        Player.RunFrames(1);
        Near(Vector3.zero, g.transform.localEulerAngles);
        Assert.False(tip.GetComponent<Collider>().enabled);
        Assert.True(mid.GetComponent<Collider>().enabled);
        Assert.Same(mat, mid.GetComponent<Collider>().material);
        Assert.True(tip.GetComponent<TweenPosition>().enabled && tip.GetComponent<TweenRotation>().enabled);
        Drag(V(10, 0));
        Near(Vector3.zero, rb.angularVelocity);
    }

    [Fact]
    public void TapProtrusionGimmickRisesLaunchesOnceAndFallsBack()
    {
        var g = Play<TapProtrusionGimmick>(t => F(t, "_localGravity", new Vector3(0, -30, 0)), typeof(BoxCollider));
        var c = g.GetComponent<Collider>();
        // A tap raises it above y 0 and makes its collider a trigger.
        Drag();
        Assert.True(g.transform.localPosition.y > 0 && c.isTrigger);
        // The first entry launches the noodle and disables the noodle's collider. A second entry
        // during the same rise leaves the velocity at zero.
        Enter(g);
        Near(new Vector3(0, 25, 6.667f), Rb.velocity);
        Assert.False(Col.enabled);
        Rb.velocity = Vector3.zero;
        Enter(g);
        Near(Vector3.zero, Rb.velocity);
        // By 1.1 s it is back at y 0 as a solid collider, and the noodle's collider is on again.
        Player.RunSeconds(1.1f);
        Assert.Equal(0f, g.transform.localPosition.y);
        Assert.False(c.isTrigger);
        Assert.True(Col.enabled);
    }

    [Fact]
    public void TappingTiltGimmickTurnsThreeDegreesAFrameToPressedOrRestingLimit()
    {
        var t = Play<TappingTiltGimmick>(null).transform;
        // It rests at 5°. A press turns it 3° a frame: 2, −1, −4, then −5 rather than −7, read as
        // 355. Release turns it back 3°, to −2 (358).
        Assert.Equal(5f, t.eulerAngles.z, 0.01f);
        Input.SetPointer(V(1, 1), true);
        Player.RunFrames(1);
        Assert.Equal(2f, t.eulerAngles.z, 0.01f);
        Player.RunFrames(3);
        Assert.Equal(355f, t.eulerAngles.z, 0.01f);
        Input.SetPointer(V(1, 1), false);
        Player.RunFrames(1);
        Assert.Equal(358f, t.eulerAngles.z, 0.01f);
    }

    [Fact]
    public void TimingShotHoldsNoodleAtFirstChildAndFiresFixedForceOnPress()
    {
        Transform m = null;
        var g = Play<TimingShot>(t =>
        {
            t.GetComponent<TweenPosition>().enabled = false;
            m = Child(t, "Muzzle").transform;
            m.localPosition = new Vector3(0, 1, 2);
            F(t, "_force", new Vector3(0, 120, 240));
        }, typeof(BoxCollider), typeof(TweenPosition));
        Rb.velocity = Vector3.one;
        // Entry moves the noodle onto the Muzzle child, stops it and turns the collider off. A tap
        // then gives (0, 120, 240) / 60 = (0, 2, 4).
        Enter(g);
        Near(m.position, Somen.Instance.transform.position);
        Near(Vector3.zero, Rb.velocity);
        Assert.False(g.GetComponent<Collider>().enabled);
        Drag();
        Near(new Vector3(0, 2, 4), Rb.velocity);
    }

    [Fact]
    public void WheelJumpPlatformLaunchesOnPressAndRearmsAfterTween()
    {
        var g = Play<WheelJumpPlatform>(w =>
        {
            var t = w.GetComponent<TweenPosition>();
            t.enabled = false;
            t.duration = 0.5f;
            F(w, "_addForcePower", new Vector3(0, 300, 300));
        }, typeof(BoxCollider), typeof(TweenPosition));
        var s = Somen.Instance.transform;
        // A landing parents the noodle. A tap hands it back to the root with (0, 300, 300) / 60 =
        // (0, 5, 5) and no spin, and the collider returns after the 0.5 s tween, so the next
        // landing is caught.
        Hit(g);
        Assert.Same(g.transform, s.parent);
        Rb.angularVelocity = Vector3.one;
        Drag();
        Assert.Same(g.transform.root, s.parent);
        Near(new Vector3(0, 5, 5), Rb.velocity);
        Near(Vector3.zero, Rb.angularVelocity);
        Assert.False(g.GetComponent<Collider>().enabled);
        Player.RunSeconds(0.6f);
        Assert.True(g.GetComponent<Collider>().enabled);
        Hit(g);
        Assert.Same(g.transform, s.parent);
    }

    [Fact]
    public void WobblyFloorSpinsFromDragAndIsPinnedPastStopZ()
    {
        var g = Play<WobblyFloor>(w => F(w, "_stopPostionZ", 3f), typeof(Rigidbody));
        var rb = g.GetComponent<Rigidbody>();
        // Two 40 px vertical steps leave an x angular velocity of 2.
        Drag(V(0, 40), V(0, 40));
        Near(new Vector3(2, 0, 0), rb.angularVelocity);
        rb.velocity = Vector3.one;
        // Below _stopPostionZ 3 the velocity is left alone. Once the floor has been at z 4, even
        // back at z 0, the next frame zeroes it.
        Player.RunFrames(1);
        Near(Vector3.one, rb.velocity);
        g.transform.localPosition = new Vector3(0, 0, 4);
        Player.RunFrames(1);
        g.transform.localPosition = Vector3.zero;
        rb.velocity = Vector3.one;
        Player.RunFrames(1);
        Near(Vector3.zero, rb.velocity);
    }
}
