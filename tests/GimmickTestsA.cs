/*
 * Runs single gimmicks inside a live Game. Each test builds its gimmick under an Area object, sets
 * private fields by name, then drives it with touches, pinches and collision or trigger messages.
 * It checks angles, positions and velocities, and whether the noodle is held (parented to the
 * gimmick and kinematic) or freed (parented to the gimmick's root and simulated). A frame is 1/60
 * s here: in the Bridge test, 15 frames at 90°/s give 22.5°.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTestsA
{
    /// <summary>
    /// The screen point every one-finger touch starts from.
    /// </summary>
    static readonly Vector2 P = new Vector2(320, 600);

    // A Game in play from the title's tap (the noodle in area 0) with build's objects started.
    static T Play<T>(Func<T> build)
    {
        TestHost.PlayGame();
        // made keeps default(T) until Player.Build runs the builder; the two frames after it let
        // the new objects start before the test acts.
        var made = default(T);
        Player.Build(() => made = build());
        Player.RunFrames(2);
        return made;
    }

    static Transform Area(int no) => GameObject.Find("Area_" + no).transform;
    static GameObject Make(string name, Component parent, params Type[] types) => GameScenes.Make(name, parent?.transform, types);
    /// <summary>
    /// T is appended to the component list, so the object always carries a T.
    /// </summary>
    static T Make<T>(string name, Component parent, params Type[] types) where T : Component => Make(name, parent, types.Append(typeof(T)).ToArray()).GetComponent<T>();
    /// <summary>
    /// The object is named after T and gets one extra component; its fields are then set from
    /// name–value pairs.
    /// </summary>
    static T Put<T>(Component parent, Type extra, params object[] fields) where T : Component { var c = Make<T>(typeof(T).Name, parent, extra); Set(c, fields); return c; }
    /// <summary>
    /// Pairs alternate field name and value; an odd count throws IndexOutOfRangeException at the
    /// last name.
    /// </summary>
    static void Set(object o, params object[] pairs) { for(var i = 0; i < pairs.Length; i += 2) Player.SetField(o, (string)pairs[i], pairs[i + 1]); }
    static Transform Noodle => Somen.Instance.transform;
    static Rigidbody Body(Component o) => o.GetComponent<Rigidbody>();
    static Transform Parent => Noodle.parent;
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// Sends the gimmick a collision whose other object is the noodle, as when the noodle lands on
    /// it.
    /// </summary>
    static void Hit(Component c) => c.SendMessage("OnCollisionEnter", new Collision(Noodle.gameObject, Vector3.zero));
    static void Enter(Component c, Component other) => c.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    static void Touch(Vector2 at, bool down, int frames = 1) { Input.SetPointer(at, down); Player.RunFrames(frames); }
    static void Pinch(float gap) { Input.SetTouches(Vector2.zero, new Vector2(gap, 0)); Player.RunFrames(1); }
    /// <summary>
    /// Compares with Vector3's == and puts the actual vector in the failure message.
    /// </summary>
    static void Eq(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, "" + actual);
    static float AngleX(Component o) => o.transform.localEulerAngles.x;
    static float AngleZ(Component o) => o.transform.localEulerAngles.z;
    /// <summary>
    /// Held means the noodle is parented to c and kinematic; Freed means it is back under c's root
    /// and simulated again.
    /// </summary>
    static void Held(Component c) => Assert.True(Parent == c.transform && Body(Noodle).isKinematic);
    static void Freed(Component c) => Assert.True(Parent == c.transform.root && !Body(Noodle).isKinematic);
    static Transform Kid(Component c, int i) => c.transform.GetChild(i);
    /// <summary>
    /// A disabled tween does not play until the gimmick enables it; returning the tween lets the
    /// call sit inside a Make.
    /// </summary>
    static T Waiting<T>(T tween) where T : UITweener { tween.enabled = false; return tween; }

    [Fact]
    public void TouchEventHandlerReportsPressDragAndPinch()
    {
        var handler = Play(() => TouchEventHandler.Instance);
        var events = new List<object>();
        handler.onPress += d => events.Add(d);
        handler.onDrag += d => events.Add(d);
        handler.onPinch += d => events.Add(d);
        // One pressed frame fires onPress(true) but no drag yet.
        Touch(P, true);
        Assert.True(handler.IsPressing && !handler.IsDragging);
        // The move of (10, 30) is reported once as a drag delta; the second frame, with no
        // movement, adds nothing.
        Touch(P + new Vector2(10, 30), true, 2);
        Assert.True(handler.IsPressing && handler.IsDragging);
        Touch(P, false);
        Assert.False(handler.IsPressing || handler.IsDragging);
        Touch(P, true);
        Input.SetPointer(P + new Vector2(0, 20), true);
        // The first two-finger frame only sets the 100 px baseline; the next reports the change,
        // 150 − 100 = 50.
        Pinch(100);
        Pinch(150);
        Input.SetTouches();
        Touch(P + new Vector2(0, 20), false); // both fingers lift in one frame
        Assert.False(handler.IsPressing);
        // Expected order: press, drag (10, 30), release, press, pinch +50, a pinch of 0 when the
        // fingers lift, release. The pointer's 20 px move under the pinch is not reported as a
        // drag.
        Assert.Equal(new object[] { true, new Vector2(10, 30), false, true, 50f, 0f, false }, events);
    }

    [Fact]
    public void GimmickOutsideCurrentAreaIgnoresInputAndLeavingMarksHelpSeen()
    {
        var flipper = Play(() => Put<Flipper>(Area(1), typeof(HingeJoint), "ID", 5));
        Touch(P, true);
        // Outside the noodle's area, a press leaves the spring target at 0.
        Assert.Equal(0, flipper.GetComponent<HingeJoint>().spring.targetPosition);
        Touch(P, false);
        // The status key is GimmickStatus_ plus the ID set above. It stays 0 while the noodle is
        // at z 20 and becomes 1 once the noodle moves back to z 0.
        Noodle.position = V(0, 2, 20);
        Player.RunFrames(2);
        Assert.Equal(0, PlayerPrefs.GetInt("GimmickStatus_5", 0));
        Noodle.position = V(0, 2, 0);
        Player.RunFrames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("GimmickStatus_5", 0));
    }

    [Fact]
    public void AddForceTriggerPushesSceneBodiesAndCyclesFloors()
    {
        var floors = new List<GameObject>();
        var trigger = Play(() =>
        {
            for(var i = 0; i < 3; i++) floors.Add(Make("Floor", Area(0)));
            return Put<AddForceTrigger>(Area(0), typeof(BoxCollider), "_force", V(0, 0, 60), "_floorChangeTime", 0.5f, "_floorList", floors);
        });
        // The stone's velocity stays zero. The noodle's z velocity becomes 1, which matches the
        // force of 60 over one 1/60 s step.
        var stone = Make<Rigidbody>("Stone", null, typeof(BoxCollider));
        trigger.SendMessage("OnTriggerStay", stone.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerStay", Noodle.GetComponent<Collider>());
        Eq(Vector3.zero, stone.velocity);
        Eq(V(0, 0, 1), Body(Noodle).velocity);
        // Floors show one at a time in the order 1, 2, 0. After the first switch each stays 30
        // frames, the 0.5 s _floorChangeTime.
        foreach(var shown in new[] { 1, 2, 0 })
        {
            Player.RunFrames(shown == 1 ? 34 : 30);
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == shown), floors.Select(f => f.activeSelf));
        }
    }

    [Fact]
    public void BlancoPullsByDragAndThrowsOnRelease()
    {
        var blanco = Play(() =>
        {
            var b = Put<Blanco>(Area(0), typeof(BoxCollider));
            // Children: Base at index 0 (the seat, whose rotation tween waits) and Wall at index
            // 1.
            Set(b, "_base", Waiting(Make<TweenRotation>("Base", b, typeof(BoxCollider))).gameObject, "_wall", Make("Wall", b));
            return b;
        });
        var seat = Kid(blanco, 0);
        // Landing on the swing hides the wall.
        Hit(blanco);
        Assert.False(Kid(blanco, 1).gameObject.activeSelf);
        // A sideways flick neither pulls nor throws.
        Touch(P, true);
        Touch(P + new Vector2(40, 0), true);
        Touch(P, false, 20);
        Assert.True(AngleX(seat) == 0 && Parent == seat.transform && !Body(Noodle).isKinematic);
        Touch(P, true);
        // A 100 px pull down over three frames tilts the seat to 310, which is −50° in the 0–360
        // range that localEulerAngles returns.
        Touch(P - new Vector2(0, 100), true, 3);
        Assert.Equal(310, AngleX(seat), 3);
        // After release the noodle stays held for six frames and is thrown six frames later. The
        // seat's collider is off until it is back on a second later, with the seat at 50°.
        Touch(P, false, 6);
        Held(seat);
        Player.RunFrames(6);
        Freed(blanco);
        Eq(V(0, 100, 125) * 0.685f / 60, Body(Noodle).velocity);
        Assert.False(seat.GetComponent<Collider>().enabled);
        Player.RunSeconds(1);
        Assert.Equal(50, AngleX(seat), 3);
        Assert.True(seat.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void BridgeOpensToItsLimitAndClosesWithWaits()
    {
        var bridge = Play(() =>
        {
            var b = Make<Bridge>("Bridge", Area(0));
            Set(b, "_left", Make("Left", b), "_right", Make("Right", b), "_speed", 90f, "_limit", 45f, "_waitTime", 0.5f);
            return b;
        });
        // Speed is 90°/s and the limit 45°. Play's 2 frames plus 13 make 0.25 s, so 22.5°. The
        // bridge holds 45° through the 30-frame wait, closes through 22.5° to 0 at the same speed,
        // waits again and reopens. The left half mirrors the right as 360 − angle.
        foreach(var (frames, angle) in new[] { (13, 22.5f), (30, 45f), (15, 45f), (15, 22.5f), (30, 0f), (15, 0f), (15, 22.5f) })
        {
            Player.RunFrames(frames);
            Assert.Equal(angle, AngleZ(Kid(bridge, 1)), 3);
            Assert.Equal((360 - angle) % 360, AngleZ(Kid(bridge, 0)), 3);
        }
    }

    static ChopStick Chop(float x)
    {
        // Builds a ChopStick at x and height 2 with two waiting tweens. The first lifts it to
        // height 3, the second moves it 1 to the right, and each calls back into the ChopStick
        // when done. Children are added as left stick, its wall, right stick, its wall.
        var c = Put<ChopStick>(Area(0), typeof(BoxCollider));
        c.transform.localPosition = V(x, 2, 0);
        var up = Waiting(c.gameObject.AddComponent<TweenPosition>());
        var toRight = Waiting(c.gameObject.AddComponent<TweenPosition>());
        up.from = V(x, 2, 0);
        toRight.from = up.to = V(x, 3, 0);
        toRight.to = V(x + 1, 3, 0);
        up.onFinished.Add(new EventDelegate(c, "FinishedToUp"));
        toRight.onFinished.Add(new EventDelegate(c, "FinishedToRight"));
        Set(c, "_tweenToUp", up, "_tweenToRight", toRight);
        foreach(var side in new[] { "_left", "_right" })
        {
            var stick = Waiting(Make<TweenRotation>(side, c, typeof(BoxCollider)));
            Set(c, side, stick.gameObject, side + "WallCollider", Make("Wall", c));
        }
        return c;
    }

    [Fact]
    public void ChopStickCatchesInItsWindowAndCarriesTheNoodle()
    {
        ChopStick miss = null;
        var hit = Play(() => { miss = Chop(3); return Chop(0.5f); });
        // Holding for 10 frames closes both pairs. The stick at x 0.5 stops at 12°/348° with its
        // left collider off and its right wall shown; the one at x 3 goes on to 21°/339°.
        Touch(P, true, 10);
        // Children: left stick, its wall, right stick, its wall.
        Assert.Equal(new[] { 21f, 339f, 12f, 348f }, new[] { miss, miss, hit, hit }.Select((c, i) => (float)Math.Round(AngleX(Kid(c, i % 2 * 2)), 3)));
        Assert.False(Kid(hit, 0).GetComponent<Collider>().enabled || !Kid(hit, 3).gameObject.activeSelf);
        // Putting the noodle at the catching stick's x holds it. After 2.1 s it is freed at (1.5,
        // 3, 0), the end of that stick's move right (x + 1 with x 0.5).
        Noodle.position = V(0.5f, 2, 0);
        Player.RunFrames(1);
        Held(hit);
        Player.RunSeconds(2.1f);
        Freed(hit);
        Eq(V(1.5f, 3, 0), Noodle.position);
        Assert.Equal(0, AngleX(Kid(hit, 0)));
    }

    [Fact]
    public void FlippersOpenOnPressAndCloseOnReleaseOrLeaving()
    {
        // One left and one right flipper, each with a HingeJoint, in the noodle's area.
        var joints = Play(() => new[] { false, true }.Select(r => Put<Flipper>(Area(0), typeof(HingeJoint), "_isRight", r).GetComponent<HingeJoint>()).ToArray());
        Func<float[]> targets = () => joints.Select(j => j.spring.targetPosition).ToArray();
        // The flipper turns its joint's spring on with a strength of 8000.
        Assert.True(joints[1].useSpring && joints[1].spring.spring == 8000);
        Touch(P, true);
        // A press sets target positions −90 for the left and 90 for the right; release sets both
        // to 0.
        Assert.Equal(new[] { -90f, 90f }, targets());
        Touch(P, false);
        Assert.Equal(new[] { 0f, 0f }, targets());
        Touch(P, true);
        // With the finger still down, moving the noodle to z 20, out of area 0, brings both back
        // to 0.
        Noodle.position = V(0, 2, 20);
        Player.RunFrames(2);
        Assert.Equal(new[] { 0f, 0f }, targets());
    }

    [Fact]
    public void FlipperCeilingTriggerShowsCeilingForNoodle()
    {
        GameObject ceiling = null;
        var trigger = Play(() => Put<FlipperCeilingTrigger>(Area(0), typeof(BoxCollider), "_ceiling", ceiling = Make("Ceiling", Area(0))));
        Assert.False(ceiling.activeSelf);
        // A stone entering changes nothing. Only the noodle shows the ceiling, and the trigger's
        // own object is then switched off, so it fires once.
        Enter(trigger, Make<BoxCollider>("Stone", null));
        Assert.False(ceiling.activeSelf);
        Enter(trigger, Noodle);
        Assert.True(ceiling.activeSelf && !trigger.gameObject.activeSelf);
    }

    [Fact]
    public void JumpPlatformLaunchesByGaugeAndRearms()
    {
        var platform = Play(() =>
        {
            var j = Put<JumpPlatform>(Area(0), typeof(BoxCollider), "_addForcePower", V(0, 600, 0), "_powerRateChangeSpeed", 1f);
            Waiting(j.gameObject.AddComponent<TweenPosition>()).to = V(0, 2, 0);
            return j;
        });
        var collider = platform.GetComponent<Collider>();
        Hit(platform);
        Assert.Same(platform.transform, Parent);
        // With _powerRateChangeSpeed 1, the gauge reads between 0.7 and 0.9 after 1.2 s.
        Player.RunSeconds(1.2f);
        var rate = platform.PowerRate;
        Assert.InRange(rate, 0.7f, 0.9f);
        Touch(P, true);
        // The launch shapes the rate into 0.5 + (rate − 0.5) × 0.2. For example, 0.8 gives 0.56,
        // so the 600 up-force for one 1/60 s step gives a y velocity of 10 × 0.56 = 5.6.
        var shaped = 0.5f + (rate - 0.5f) * 0.2f;
        Eq(V(0, 10 * shaped, 0), Body(Noodle).velocity);
        Assert.True(Parent == platform.transform.root && !collider.enabled);
        Player.RunSeconds(1.1f);
        // After the tween the platform sits at the tween's y of 2 scaled by the same factor. Its
        // collider is back on, so the next landing is caught.
        Eq(V(0, 2 * shaped, 0), platform.transform.localPosition);
        Assert.True(collider.enabled);
        Hit(platform);
        Assert.Same(platform.transform, Parent);
    }

    [Fact]
    public void MovePlateShuttlesCarriesInvertsAndReleases()
    {
        var plate = Play(() => Put<MovePlate>(Area(0), typeof(Rigidbody), "_moveTime", 1f, "_carryTime", 0.5f, "_moveDistance", V(2, 0, 0), "_carryPostion", V(0, 3, 0)));
        // Play's 2 frames plus 58 make one second, the _moveTime, so the plate reaches (2, 0, 0);
        // 30 frames more bring it about halfway back.
        Player.RunFrames(58);
        Eq(V(2, 0, 0), plate.transform.position);
        Player.RunFrames(30);
        Assert.InRange(plate.transform.position.x, 0.9f, 1.1f);
        // A landing sends the plate in 31 frames (about the 0.5 s _carryTime) to (0, 3, 0) with
        // the noodle held. A second later the plate has turned 180° on z and lets the noodle go at
        // (0, 4, 0).
        Hit(plate);
        Player.RunFrames(31);
        Eq(V(0, 3, 0), plate.transform.position);
        Held(plate);
        Player.RunSeconds(1);
        Assert.Equal(180, AngleZ(plate), 3);
        Eq(V(0, 4, 0), Noodle.position);
        Freed(plate);
    }

    [Fact]
    public void OpeningAndClosingBarsPinchOpenAndReleaseOrEject()
    {
        var bars = Play(() => Enumerable.Range(0, 2).Select(i =>
        {
            var b = Put<OpeningAndClosingBars>(Area(0), typeof(BoxCollider));
            b.transform.localPosition = V(i, 1, 0);
            Set(b, "_left", Make("Left", b), "_right", Make("Right", b));
            return b;
        }).ToArray());
        // Landing on the first bar holds the noodle at the bar's position, (0, 1, 0).
        Hit(bars[0]);
        Held(bars[0]);
        Eq(V(0, 1, 0), Noodle.position);
        // Spreading the fingers from 100 to 115 px opens the halves to ±0.35 and lowers the noodle
        // 0.15, to y 0.85. At 200 px it drops to y 0.7 and is let go.
        Pinch(100);
        Pinch(115);
        Eq(V(0.35f, 0, 0), Kid(bars[0], 0).localPosition);
        Eq(V(-0.35f, 0, 0), Kid(bars[0], 1).localPosition);
        Eq(V(0, 0.85f, 0), Noodle.position);
        Held(bars[0]);
        Pinch(200);
        Eq(V(0, 0.7f, 0), Noodle.position);
        Freed(bars[0]);
        Input.SetTouches();
        Player.RunFrames(2);
        // On the second bar, a trigger entry while held throws the noodle out at (0, 0, −3).
        Hit(bars[1]);
        Enter(bars[1], Noodle);
        Freed(bars[1]);
        Eq(V(0, 0, -3), Body(Noodle).velocity);
        Assert.Empty(Player.Exceptions);
    }
}
