// The host's scenes, built in code as the engine would load them from its scene files: the objects
// of each level, their components and the public fields the scripts read. There is no art: every
// skin, style, texture and clip is a blank one named after its field.
using System;
using UnityEngine;

/// <summary>
/// Builds the scene for one level number. Engine.LoadLevel calls it through Engine.BuildLevel after
/// the old scene is cleared and before the new scripts get Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Names for the blocks, "BlockOne" and on. Level 1 uses the first eight and the other levels
    /// use all ten, so an index past 9 throws.
    /// </summary>
    static readonly string[] Numbers = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    /// <summary>
    /// Level 0 gets only the camera with FBscript. Level 1 gets the BlockMove game on eight blocks.
    /// Any other number gets InstructionGUI with TestJump on ten blocks tagged Neutral.
    /// </summary>
    public static void Build(int level)
    {
        var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, -10, -10);
        var camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 25;
        cameraObject.AddComponent<AudioSource>();
        // Level 0 returns here, so it has no player, characters, blocks or background.
        if (level == 0)
        {
            Art(cameraObject.AddComponent<FBscript>());
            return;
        }
        // The player has both a body and a box, so Engine's physics makes it fall and land on the
        // blocks, which have a box but no body.
        var player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        // Both levels hand these two objects, each with a Renderer and an Animator, to their jump
        // script.
        var iceMan = Character("IceMan");
        var fireMan = Character("FireMan");
        if (level == 1)
        {
            var blockMove = Art(cameraObject.AddComponent<BlockMove>());
            blockMove.twoBonusPoints = Prefab<OneBonusPoint>("twoBonusPoints");
            blockMove.threeBonusPoints = Prefab<ThreeBonusPoints>("threeBonusPoints");
            cameraObject.AddComponent<FollowBall>();
            var circleJump = Art(player.AddComponent<CircleJump>());
            circleJump.mainCam = camera;
            circleJump.iceMan = iceMan;
            circleJump.fireMan = fireMan;
            circleJump.adColonyVidPrefab = Prefab<AdColonyVideo>("adColonyVidPrefab");
            player.AddComponent<ColorSwap>();
            // Each block also brings three objects that carry only a Renderer. For i = 0 they are
            // IceBlock1, FireBlock1 and StoneBlock1, numbered from 1, while the block is BlockOne.
            for (int i = 0; i < 8; i++)
            {
                // x runs -20, 5, 30 … 155, and each block is 15 wide, so neighbours have a 10-unit
                // gap.
                Block("Block" + Numbers[i], -20 + 25 * i);
                foreach (var look in new[] { "IceBlock", "FireBlock", "StoneBlock" })
                {
                    new GameObject(look + (i + 1)).AddComponent<Renderer>();
                }
            }
        }
        else
        {
            Art(cameraObject.AddComponent<InstructionGUI>());
            var testJump = player.AddComponent<TestJump>();
            testJump.mainCam = camera;
            testJump.iceMan = iceMan;
            testJump.fireMan = fireMan;
            player.AddComponent<TestColor>();
            new GameObject("Ground").AddComponent<GroundMove>();
            for (int i = 0; i < 10; i++)
            {
                // x runs -40 to 95 in steps of 15, the block width, so the ten blocks meet edge to
                // edge as one floor.
                Block("Block" + Numbers[i], -40 + 15 * i).tag = "Neutral";
            }
        }
        // Every level but 0 gets the background.
        new GameObject("Background").AddComponent<MovingBackground>();
    }

    static GameObject Character(string name)
    {
        var character = new GameObject(name);
        character.AddComponent<Renderer>();
        character.AddComponent<Animator>();
        return character;
    }

    // A platform, its top just under the player's spawn at y -19.735.
    static GameObject Block(string name, float x)
    {
        var block = new GameObject(name);
        block.transform.position = new Vector3(x, -20.735f, 0);
        block.transform.localScale = new Vector3(15, 1, 1);
        block.AddComponent<BoxCollider2D>();
        return block;
    }

    /// <summary>
    /// The prefab carries one script T with blank art. Engine.Clone copies its components into each
    /// instance and wakes them.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
    {
        var prefab = Engine.Prefab(name);
        Art(prefab.AddComponent<T>());
        return prefab;
    }

    /// <summary>
    /// Fills each public instance field of type GUIStyle, GUISkin, Texture or AudioClip that is
    /// still null with a blank object named after the field. Fields of other types are left alone,
    /// and so are fields already set, which keeps values from the script's own initialisers. The
    /// same script is returned, so a call can wrap AddComponent.
    /// </summary>
    static T Art<T>(T script) where T : Component
    {
        foreach (var field in script.GetType().GetFields())
        {
            if (field.IsStatic || field.GetValue(script) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle { name = field.Name });
            }
            else if (field.FieldType == typeof(GUISkin) || field.FieldType == typeof(Texture) || field.FieldType == typeof(AudioClip))
            {
                // Activator needs a public parameterless constructor on each of these three types.
                var blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                blank.name = field.Name;
                field.SetValue(script, blank);
            }
        }
        return script;
    }
}
