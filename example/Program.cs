// Example host: does what Unity and a game do for the Evmera SDK, through the stand-in engine.
// It creates the main camera, loads a scene (which starts the SDK), puts a few ad units in front of the camera,
// runs frames for the given number of seconds and prints the SDK's events and the engine's log.
using System;
using System.Globalization;
using Evmera;
using Evmera.AdUnit;
using UnityEngine;
using UnityEngine.SceneManagement;

internal static class Program
{
    private static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 15f;

        EvmeraEvents.UnitActivatedEvent += (unit, ad) => Print("unit activated: {0} (interactable {1}, animated {2})", unit.name, ad.Interactable, ad.Animated);
        EvmeraEvents.UnitFailedActivationEvent += unit => Print("unit failed activation: {0}", unit.name);
        EvmeraEvents.UnitDeactivatedEvent += unit => Print("unit deactivated: {0}", unit.name);
        EvmeraEvents.VideoDoneEvent += unit => Print("video done: {0}", unit.name);
        EvmeraEvents.WebViewOpenedEvent += () => Print("web view opened");
        EvmeraEvents.WebViewClosedEvent += () => Print("web view closed");

        SceneManager.LoadScene("Main");

        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        CreateUnit(MeshData.UnitRatio.Landscape, 2f, new Vector3(-1.5f, 0f, 6f));
        CreateUnit(MeshData.UnitRatio.Box, 1.5f, new Vector3(1.5f, 0f, 6f));
        CreateUnit(MeshData.UnitRatio.Portrait, 1f, new Vector3(0f, 0f, -6f));

        Host.Run(seconds);
        Host.Quit();
    }

    private static void CreateUnit(MeshData.UnitRatio ratio, float size, Vector3 position)
    {
        var config = new Configuration();
        config.MeshData = new MeshData { Size = size, Ratio = ratio, MatchWidthOrHeight = MeshData.WidthHeight.Width };
        config.Behavior = new UnitBehavior { ImmediateActivation = true, AllowInteraction = true };

        var unit = UnitFactory.Create(config);
        unit.transform.position = position;
        Print("unit created: {0} ({1}, scale {2})", unit.name, ratio, unit.transform.localScale);
    }

    private static void Print(string format, params object[] args)
    {
        Console.WriteLine("[game {0:0.00}s] {1}", Time.time, string.Format(CultureInfo.InvariantCulture, format, args));
    }
}
