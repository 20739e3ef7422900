/*
 * Checks the level's moving scenery, the stop of the health panel particle effect, the water
 * render queue and the rolling distance counter after a new game starts. A second test builds
 * CameraView, TestCollider and ResetController on bare GameObjects and runs them with EngineLoop
 * and a fake "Camera" input axis.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void SceneryMovesTheEffectStopsAndTheCounterRollsToItsTarget()
    {
        StartNewGame();
        var boat = GameObject.Find("Moored Boat").transform;
        var wheel = GameObject.Find("Water Wheel").transform;
        var effect = CanoeHealthManager.Manager.healthPanelEffect.gameObject;
        var counter = Find<MeshRenderer>("Distance Counter").material;
        float wheelAngle = wheel.eulerAngles.y;
        effect.SetActive(true);
        Play("wait 2");

        // Over 2 seconds the boat bobs within this vertical band while x stays at 9.
        Assert.InRange(boat.position.y, -0.21f, -0.09f);
        Assert.Equal(9, boat.position.x);
        // 10.5 degrees in 2 seconds is 5.25 degrees per second; the angle is compared to one
        // decimal place.
        Assert.Equal(10.5f, wheel.eulerAngles.y - wheelAngle, 1);
        Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
        Play("wait 0.5");
        // The effect has stopped after 2.5 seconds in total.
        Assert.False(effect.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(3000, Find<MeshRenderer>("Water").material.renderQueue);

        bool rolled = false;
        int held = 0;
        // Runs frames until the counter has changed at least once and then held still for 40
        // frames in a row, with a cap of 5000 frames. Any change resets held to 0.
        for (int frame = 0; frame < 5000 && !(rolled && held == 40); frame++)
        {
            float amount = counter.GetFloat("_Amount");
            EngineLoop.Frame();
            bool same = counter.GetFloat("_Amount") == amount;
            rolled |= !same;
            held = same ? held + 1 : 0;
        }
        Assert.Equal(40, held);
        Assert.True(rolled);
        // The counter comes to rest on a whole number.
        Assert.Equal(MathF.Round(counter.GetFloat("_Amount")), counter.GetFloat("_Amount"));
    }

    [Fact]
    public void CameraViewTestColliderAndResetControllerDoTheirPart()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        var view = new GameObject("View").AddComponent<CameraView>();
        view.thirdPersonCamera = camera;
        view.cameraLowPosition = new GameObject("Low") { transform = { localPosition = new Vector3(0, 3, 0) } }.transform;
        view.cameraHighPosition = new GameObject("High") { transform = { localPosition = new Vector3(0, 12, 0) } }.transform;
        var probe = new GameObject("Probe").AddComponent<TestCollider>();
        int resets = 0;
        ResetController.AddResetHandler(() => resets++);
        ResetController.AddResetHandler(() => resets += 10);

        // With the axis at -1 for 1 second the camera sits at the low point, y 3. At +1 for 0.5
        // seconds it reaches 7.5, half of the way to 12, so it covers the whole range in one
        // second.
        Input.axes["Camera"] = -1;
        try
        {
            EngineLoop.Run(1);
            Assert.Equal(3, camera.transform.position.y, 3);
            Input.axes["Camera"] = 1;
            EngineLoop.Run(0.5f);
            Assert.Equal(7.5f, camera.transform.position.y, 3);
        }
        finally
        {
            // Removed in finally, so the fake axis cannot leak into other tests.
            Input.axes.Remove("Camera");
        }
        // After the 1.5 seconds of frames the probe is at z 0.15.
        Assert.Equal(0.15f, probe.transform.position.z, 3);
        ResetController.Reset();
        // Both handlers run once: 1 + 10 = 11.
        Assert.Equal(11, resets);
    }
}
