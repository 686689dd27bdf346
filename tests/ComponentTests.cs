/*
 * Builds each script's objects by hand after an engine reset, drives them with pointer events, key
 * presses, moving rigidbodies and Engine.Run or Step, and asserts on the positions, colours,
 * materials and animations that follow. Rect and Joystick<T> assemble the background, handle and
 * player that both joystick tests share; Thrown makes the gravity-free spheres that the trash bin
 * and boss tests send at their targets, and Point lays out the trigger points the boss walks
 * between.
 */
using cakeslice;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Scripts that no scene of the game holds, each on an object as a scene would hold it.</summary>
public class ComponentTests
{
    /// <summary>
    /// The rect is parented without keeping its world position, and its position is then set in
    /// world terms, so it lands on the given point whatever its parent: the handle at (100, 100)
    /// under a background at (100, 100) gets local and anchored position (0, 0).
    /// </summary>
    static RectTransform Rect(string name, Transform parent, Vector2 position, float size)
    {
        RectTransform rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rt.SetParent(parent, false);
        rt.position = position;
        rt.sizeDelta = new Vector2(size, size);
        return rt;
    }

    /// <summary>
    /// Gives a background of size 200 centred at (100, 100), a 50-sized handle at its centre and a
    /// player with speed 2 on the stick; one frame is stepped before any pointer event is sent.
    /// </summary>
    static T Joystick<T>(out PlayerExample player) where T : Joystick
    {
        Engine.Reset();
        T stick = new GameObject("Joystick", typeof(RectTransform)).AddComponent<T>();
        stick.background = Rect("Background", stick.transform, new Vector2(100f, 100f), 200f);
        stick.handle = Rect("Handle", stick.background, new Vector2(100f, 100f), 50f);
        player = new GameObject("Player").AddComponent<PlayerExample>();
        player.joystick = stick;
        player.moveSpeed = 2f;
        Engine.Step();
        return stick;
    }

    [Fact]
    public void FixedJoystickGivesACappedInputThatMovesThePlayer()
    {
        PlayerExample player;
        FixedJoystick stick = Joystick<FixedJoystick>(out player);
        // The press is 50 px right of the centre; against the 100 px radius (half of 200) that
        // gives 0.5, and the handle moves the same 50 px.
        Scenes.Pointer(stick.gameObject, "down", new Vector2(150f, 100f), 0);
        Assert.Equal(0.5f, stick.Horizontal, 3);
        Assert.Equal(50f, stick.handle.anchoredPosition.x, 3);
        // 300 px up is three radii out, so the input is capped at a vertical of 1 and the
        // horizontal drops to 0.
        Scenes.Pointer(stick.gameObject, "drag", new Vector2(100f, 400f), 0);
        Assert.Equal(1f, stick.Vertical, 3);
        Assert.Equal(0f, stick.Horizontal, 3);
        // Full vertical input at speed 2 for one second gives 2 units along z.
        Engine.Run(1f);
        Assert.Equal(2f, player.transform.position.z, 1);
        Scenes.Pointer(stick.gameObject, "up", new Vector2(100f, 400f), 0);
        Assert.Equal(Vector2.zero, stick.inputVector);
        Assert.Equal(Vector2.zero, stick.handle.anchoredPosition);
        Play.NoErrors();
    }

    [Fact]
    public void FloatingJoystickAppearsAtThePressAndHidesAtRelease()
    {
        PlayerExample player;
        FloatingJoystick stick = Joystick<FloatingJoystick>(out player);
        Assert.False(stick.background.gameObject.activeSelf);
        Scenes.Pointer(stick.gameObject, "down", new Vector2(300f, 200f), 0);
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(new Vector3(300f, 200f, 0f), stick.background.position);
        // 60 px left of the new centre over the 100 px radius gives −0.6.
        Scenes.Pointer(stick.gameObject, "drag", new Vector2(240f, 200f), 0);
        Assert.Equal(-0.6f, stick.Horizontal, 3);
        // The assertion expects 1 unit left after 0.5 s at speed 2, the full speed, although the
        // input is only −0.6.
        Engine.Run(0.5f);
        Assert.Equal(-1f, player.transform.position.x, 1);
        Scenes.Pointer(stick.gameObject, "up", new Vector2(240f, 200f), 0);
        Assert.False(stick.background.gameObject.activeSelf);
        Assert.Equal(0f, stick.Horizontal);
    }

    [Fact]
    public void OutlineDemoScriptsRotateSwitchToggleAndFade()
    {
        Engine.Reset();
        GameObject go = new GameObject("Outlined");
        go.AddComponent<cakeslice.Rotate>();
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.materials = new[] { new Material { name = "plain" }, new Material { name = "body" } };
        MaterialSwitcher switcher = go.AddComponent<MaterialSwitcher>();
        switcher.target = new Material { name = "outlined" };
        switcher.index = 1;
        Outline outline = go.AddComponent<Outline>();
        go.AddComponent<cakeslice.Toggle>();
        OutlineEffect effect = go.AddComponent<OutlineEffect>();
        go.AddComponent<OutlineAnimation>();

        // Half a second in: 10 degrees of spin and an outline alpha of 0.5, while slot 1 still
        // holds its own material.
        Engine.Run(0.5f);
        Assert.Equal(10f, go.transform.localEulerAngles.y, 1);
        Assert.Equal(0.5f, effect.lineColor0.a, 1);
        Assert.Equal("body", renderer.materials[1].name);
        // M puts the target material into slot 1, the switcher's index, and K turns the outline
        // off; both keys are read in the one stepped frame.
        Input.PressKey(KeyCode.M);
        Input.PressKey(KeyCode.K);
        Engine.Step();
        Assert.Equal("outlined", renderer.materials[1].name);
        Assert.False(outline.enabled);
        Engine.Run(1f);
        Assert.True(effect.lineColor0.a > 0.3f);
        Input.PressKey(KeyCode.K);
        Engine.Step();
        Assert.True(outline.enabled);
        Play.NoErrors();
    }

    [Fact]
    public void BlinkingImageFadesInAndOutOverTwoSeconds()
    {
        Engine.Reset();
        Image image = new GameObject("Blink", typeof(RectTransform)).AddComponent<Image>();
        image.color = new Color(0.2f, 0.4f, 0.6f, 1f);
        image.gameObject.AddComponent<BlinkingScript>();
        // Only the alpha is driven; the other channels keep what was set, as the check on green
        // shows.
        Engine.Run(0.5f);
        Assert.Equal(0.5f, image.color.a, 2);
        Engine.Run(0.5f);
        Assert.Equal(1f, image.color.a, 2);
        Engine.Run(0.5f);
        Assert.Equal(0.5f, image.color.a, 2);
        Assert.Equal(0.4f, image.color.g, 3);
    }

    /// <summary>
    /// With gravity off the body keeps the given velocity along a straight line; the 0.1 sphere is
    /// the collider it touches triggers with.
    /// </summary>
    static GameObject Thrown(string name, string tag, Vector3 position, Vector3 velocity)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.velocity = velocity;
        go.AddComponent<SphereCollider>().radius = 0.1f;
        return go;
    }

    [Fact]
    public void TrashBinDestroysWeaponsOnly()
    {
        Engine.Reset();
        GameObject bin = new GameObject("TempatSampah");
        bin.AddComponent<TempatSampah>();
        SphereCollider trigger = bin.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        // Both start 2 units from the bin and head toward it at 4 units a second, so each reaches
        // it at 0.5 s; only the Weapon-tagged one is destroyed.
        GameObject weapon = Thrown("Weapon", "Weapon", new Vector3(0f, 0f, -2f), new Vector3(0f, 0f, 4f));
        GameObject other = Thrown("Other", "Untagged", new Vector3(0f, 0f, 2f), new Vector3(0f, 0f, -4f));
        Engine.Run(0.5f);
        Assert.True(weapon == null);
        Assert.True(other != null);
    }

    [Fact]
    public void BossWalksIdlesTurnsAndSlipsOnASlipWeapon()
    {
        Scenes.Start();
        Engine.LoadScene("GamePlay");
        Engine.Step();
        // A idles 3 s and lists itself and B as next points; B idles 0 s and lists only A.
        BossWalkPointScript a = Point("PointA", new Vector3(0f, 0f, 4f), 3f);
        BossWalkPointScript b = Point("PointB", new Vector3(4f, 0f, 4f), 0f);
        a.NextPoints = new[] { a.transform, b.transform };
        b.NextPoints = new[] { a.transform };
        GameObject bossObject = new GameObject("Boss");
        Animation anim = bossObject.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { length = 1f }, "boss_jalan");
        anim.AddClip(new AnimationClip { length = 1.5f }, "boss_kepleset");
        bossObject.AddComponent<Rigidbody>().isKinematic = true;
        bossObject.AddComponent<SphereCollider>().radius = 0.5f;
        AIBoss boss = bossObject.AddComponent<AIBoss>();
        boss.m_WalkingTarget = a.transform;

        // From the origin toward A at z 4: about 2 units after the first second and at A after the
        // second, where it idles with no clip and B as its next target.
        Engine.Run(1f);
        Assert.InRange(bossObject.transform.position.z, 1.8f, 2.1f);
        Engine.Run(1f);
        Vector3 stop = bossObject.transform.position;
        Assert.Null(anim.playing);
        Assert.Same(b.transform, boss.m_WalkingTarget);
        // A slip weapon reaching the boss while it idles neither moves it nor is used up.
        GameObject early = Slip(stop);
        Engine.Run(0.5f);
        Assert.Equal(stop, bossObject.transform.position);
        Assert.True(early != null);
        Assert.Null(anim.playing);
        // The 3 s of idling at A are over, so the boss has turned toward B, which lies along +x at
        // a yaw of 90, and walks again.
        Engine.Run(2.5f);
        Assert.InRange(bossObject.transform.eulerAngles.y, 45f, 90f);
        Assert.Equal("boss_jalan", anim.playing);
        Engine.Run(0.5f);
        Assert.True(bossObject.transform.position.x > stop.x + 0.2f);

        // This time the boss is walking: the sandal is used up and the slip clip plays.
        GameObject slip = Slip(bossObject.transform.position);
        Engine.Run(0.3f);
        Assert.True(slip == null);
        Assert.Equal("boss_kepleset", anim.playing);
        // The boss stays put while it slips; after 2 s, past the 1.5 s slip clip, it walks on
        // along +x.
        Vector3 fallen = bossObject.transform.position;
        Engine.Run(1f);
        Assert.Equal(fallen, bossObject.transform.position);
        Engine.Run(1f);
        Assert.Equal("boss_jalan", anim.playing);
        Assert.True(bossObject.transform.position.x > fallen.x);
        Play.NoErrors();
    }

    /// <summary>A slip weapon thrown to hit whatever stands at the point.</summary>
    static GameObject Slip(Vector3 at)
    {
        // Starts 2 units behind the point on z and flies at 6 units a second.
        GameObject slip = Thrown("Sandal", "Weapon", at + new Vector3(0f, 0f, -2f), new Vector3(0f, 0f, 6f));
        slip.AddComponent<AudioSource>();
        slip.AddComponent<WeaponScript>().m_TouchEffect = WeaponScript.WeaponOnTouchEffect.wteSlip;
        return slip;
    }

    static BossWalkPointScript Point(string name, Vector3 position, float idle)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        SphereCollider trigger = go.AddComponent<SphereCollider>();
        trigger.radius = 0.2f;
        trigger.isTrigger = true;
        BossWalkPointScript point = go.AddComponent<BossWalkPointScript>();
        point.m_IdleTime = idle;
        return point;
    }
}
