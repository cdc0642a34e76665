// The start: does the engine's part of loading the game's scene (built here in code, every model a
// blank placeholder), adds the expiry check UseTime as the game has it, then runs frames and takes
// the player's head and gaze from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BaseGameFrame;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The object returned here is the main camera's object, and every command that turns the
        // view moves it.
        GameObject head = GameScene.Build();
        head.AddComponent<UseTime>();
        var viewer = new Viewer(head);
        string line;
        // ReadLine gives null at end of input, which ends the program. A blank line splits into no
        // words, so Do prints the usage line.
        while ((line = Console.ReadLine()) != null)
            viewer.Do(line);
    }
}

/// <summary>The viewer: head tracking, the gaze pointer and the passing of time, one command a line.</summary>
public class Viewer
{
    /// <summary>
    /// The length of one simulated frame in seconds. For example, "wait 1" runs Math.Round(1 /
    /// 0.02) = 50 frames, and a negative time gives a count of zero or less, so no frames run.
    /// </summary>
    public const float Step = 0.02f;

    readonly GameObject head;
    /// <summary>
    /// The object that last got OnPointerEnter from a gaze command. It is kept so that the next
    /// gaze command can send it OnPointerExit first.
    /// </summary>
    GameObject gazed;

    public Viewer(GameObject head)
    {
        this.head = head;
    }

    public void Do(string line)
    {
        // Runs of spaces count as one separator because empty entries are dropped. Tabs are not
        // separators, so a tab stays inside a word and the command fails to match.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        float a = 0, b = 0;
        // The angles are absolute, not added to the current pose. Pitch goes to x, yaw to y, and
        // roll is always reset to 0.
        if (command == "look" && words.Length == 3 && Parse(words[1], out a) && Parse(words[2], out b))
            head.transform.localEulerAngles = new Vector3(a, b, 0);
        else if (command == "wait" && words.Length == 2 && Parse(words[1], out a))
            for (int frames = (int)Math.Round(a / Step); frames > 0; frames--)
                Engine.RunFrame(Step);
        else if (command == "gaze" && words.Length <= 2)
            Gaze(words.Length == 2 ? words[1] : null);
        else if (command == "show" && words.Length == 1)
            Show();
        else
            Console.WriteLine("usage: look PITCH YAW | gaze [NAME] | wait SECONDS | show");
    }

    static bool Parse(string word, out float value)
    {
        // The invariant culture makes "0.5" parse the same on any machine locale.
        // NumberStyles.Float allows a sign, a decimal point and an exponent, but not thousands
        // separators.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// With no name, the gaze is cleared. When the named object is not found, the message is
    /// printed and the current gaze is left as it was.
    /// </summary>
    void Gaze(string name)
    {
        GameObject target = name == null ? null : GameObject.Find(name);
        if (name != null && target == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        // Exit goes to the old object before Enter goes to the new one. Gazing at the same object
        // again sends both messages, because nothing here checks for an unchanged target.
        if (gazed != null)
            gazed.SendMessage("OnPointerExit");
        gazed = target;
        if (gazed != null)
            gazed.SendMessage("OnPointerEnter");
    }

    static string Name(Transform transform)
    {
        // Only one parent level is shown, so the many stars print as "star1/Sphere" or
        // "Proto/Sphere" rather than with their full path.
        return transform.parent == null ? transform.gameObject.name : transform.parent.gameObject.name + "/" + transform.gameObject.name;
    }

    /// <summary>Each visible renderer: active, alpha above 0, in front of the main camera.</summary>
    static void Show()
    {
        Camera camera = Camera.main;
        // Camera.main is null when no enabled camera on an active object carries the MainCamera
        // tag. That can happen when the head has been deactivated.
        if (camera == null)
        {
            Console.WriteLine("no main camera: nothing is drawn");
            return;
        }
        foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType<Renderer>())
        {
            // The viewport z is the distance in front of the camera, and x and y run from 0 to 1
            // across the view.
            Vector3 view = camera.WorldToViewportPoint(renderer.transform.position);
            // Only alpha and z are tested. A renderer in front of the camera but outside the
            // view's edges still prints, with x or y outside 0..1.
            if (renderer.material.color.a > 0 && view.z > 0)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} alpha {1:0.00} at {2:0.000} {3:0.000}", Name(renderer.transform), renderer.material.color.a, view.x, view.y));
        }
    }
}

/// <summary>The game's scene, built as the engine would load it. Building again replaces the last one.</summary>
public static class GameScene
{
    /// <summary>
    /// Holds the top-level objects that Build made, so that a later Build can destroy them.
    /// Children are not listed, since they go with their root.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Models stand 1200 units ahead along their picture's own z axis. The picture's turn then
    /// places them around the viewer.
    /// </summary>
    static readonly Vector3 Front = new Vector3(0, 0, 1200);

    /// <summary>Returns the main camera's object, the viewer's head.</summary>
    public static GameObject Build()
    {
        foreach (GameObject root in roots)
            UnityEngine.Object.DestroyImmediate(root);
        roots.Clear();

        GameObject head = Add(null, "Main Camera", Vector3.zero, typeof(Camera), typeof(CameraMiddleInputManager));
        // Camera.main looks for this tag, so without it Show and the gaze ray would find no
        // camera.
        head.tag = "MainCamera";
        Add(head, "CheckObj", Vector3.zero, typeof(MeshRenderer), typeof(MeshFilter), typeof(CheckObj));

        GameObject startUi = Add(null, "start_ui", Vector3.zero);
        GameObject guide = Add(startUi, "StartGuideGame", Vector3.zero, typeof(StartGuideGame));
        Star(guide, "star1", new Vector3(-150, -80, 1000));
        Star(guide, "star2", new Vector3(150, -80, 1000));
        Star(guide, "star3", new Vector3(0, 120, 1000));
        // The sphere collider's radius is 0.5 times the largest scale. Here that is 0.5 × 62 = 31
        // units, 300 units ahead of the head, so the centre gaze ray meets it.
        GameObject start = Add(startUi, "start", new Vector3(0, 0, 300), typeof(MeshRenderer), typeof(SphereCollider), typeof(StartGame));
        start.transform.localScale = new Vector3(62, 62, 62);
        // The world position is set back to the origin, where the head is, rather than left at the
        // start sphere's centre.
        Add(start, "Camera", Vector3.zero, typeof(Camera)).transform.position = Vector3.zero;
        Add(startUi, "logo", new Vector3(0, 150, 400), typeof(MeshRenderer));
        Add(startUi, "start_explode", new Vector3(0, 0, 300), typeof(MeshRenderer));
        // The largest scale decides the collider, so this sphere also has a radius of 0.5 × 62 =
        // 31, even though y and z are 32.
        Add(startUi, "restart", new Vector3(0, 0, 300), typeof(MeshRenderer), typeof(SphereCollider), typeof(Game.Restart)).transform.localScale = new Vector3(62, 32, 32);

        GameObject manager = Add(null, "GameManager", Vector3.zero, typeof(GameManager));
        Type[] pictures = { typeof(AriesGame), typeof(TaurusGame), typeof(ShuangziGame), typeof(CancerGame), typeof(LionGame), typeof(VirginGame), typeof(LibraGame), typeof(TianxieGame), typeof(RenmaGame), typeof(AquariusGame), typeof(FishGame), typeof(DeerGame) };
        for (int index = 0; index < pictures.Length; index++)
        {
            // The object is named after its type because Models chooses that picture's children by
            // this name.
            GameObject picture = Add(manager, pictures[index].Name, Vector3.zero, pictures[index], typeof(RandomCreate));
            // The twelve pictures sit 30 degrees apart around the head, from 15 to 345 degrees of
            // yaw.
            picture.transform.localRotation = Quaternion.Euler(0, 15 + 30 * index, 0);
            Add(picture, "Camera", Vector3.zero, typeof(Camera));
            GameObject proto = Star(picture, "Proto", Vector3.zero);
            // While inactive, the prototype's scripts are not awoken and get no Start. Its
            // BallFunction therefore does not add itself to the picture's list.
            proto.SetActive(false);
            proto.transform.Find("Sphere").GetComponent<BallFunction>().connectObjList.Add(null);
            Models(picture);
        }

        GameObject lines = Add(null, "LineRenderLogic", Vector3.zero, typeof(LineRenderLogic));
        Add(lines, "LineRenderObj", Vector3.zero, typeof(LineRenderer), typeof(LineRenderGradient));

        GameObject sound = Add(null, "SoundManager", Vector3.zero);
        // Six AudioSources go on one object, each holding a clip that has only a name.
        foreach (string clip in new[] { "pick0", "pick1", "pick2", "pick3", "appear", "lion" })
            sound.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        sound.AddComponent<SoundManager>().soundClipArray = new[] { "whale_splash", "arrow", "aries", "taurus" }.Select(clip => new AudioClip { name = clip }).ToArray();

        Add(null, "ray", Vector3.zero, typeof(InputRayObj));
        // A scale of 3 gives this collider a radius of 1.5 units, at about 112 units from the
        // head.
        Add(null, "record", new Vector3(40, -30, 100), typeof(MeshRenderer), typeof(SphereCollider), typeof(RecordFunction)).transform.localScale = new Vector3(3, 3, 3);
        return head;
    }

    /// <summary>The children each picture's script looks up.</summary>
    static void Models(GameObject picture)
    {
        Type animation = typeof(Animation);
        // A name that matches no case gets no models.
        switch (picture.name)
        {
            case "AriesGame":
                Add(picture, "Aries_ami1", Front, typeof(MeshRenderer), animation);
                Add(picture, "Aries_ami2", Front, typeof(MeshRenderer), animation);
                Add(picture, "constellation_taurus_001", Front, typeof(MeshRenderer));
                break;
            case "TaurusGame":
                Add(picture, "Taurus", Front, typeof(MeshRenderer), animation);
                Add(picture, "constellation_taurus_001", Front, typeof(MeshRenderer));
                break;
            case "ShuangziGame":
                var shuangzi = picture.GetComponent<ShuangziGame>();
                shuangzi.moveObj = Model(picture, "moveObj", null, "polySurface71", "polySurface76");
                shuangzi.staticObj = Add(picture, "staticObj", Front, typeof(MeshRenderer));
                break;
            case "CancerGame":
                Add(picture, "Cancer", Front, typeof(MeshRenderer), animation);
                Add(picture, "constellation_cancer_001", Front, typeof(MeshRenderer));
                break;
            case "LionGame":
                Add(picture, "lion", Front, typeof(MeshRenderer), animation);
                Add(picture, "constellation_lion_001", Front, typeof(MeshRenderer));
                break;
            case "VirginGame":
                var virgin = picture.GetComponent<VirginGame>();
                virgin.moveObj = Model(picture, "moveObj", null, "polySurface81");
                virgin.staticObj = Add(picture, "staticObj", Front, typeof(MeshRenderer));
                break;
            case "LibraGame":
                var libra = picture.GetComponent<LibraGame>();
                libra.libraMoveObj = Model(picture, "libraMoveObj", null, "polySurface200");
                libra.libraStaticObj = Add(picture, "libraStaticObj", Front, typeof(MeshRenderer));
                break;
            case "TianxieGame":
                Model(picture, "xiezi", animation, "polySurface3");
                Add(picture, "constellation_xiezi_001", Front, typeof(MeshRenderer));
                break;
            case "RenmaGame":
                Model(picture, "renma", animation, "polySurface228");
                Add(picture, "constellation_renma_001", Front, typeof(MeshRenderer));
                // MoveForward is disabled, and the engine runs Update only on enabled scripts, so
                // the arrow stays still until something enables it.
                Add(picture, "renma_arrow", Front, typeof(MeshRenderer), typeof(MoveForward)).GetComponent<MoveForward>().enabled = false;
                break;
            case "AquariusGame":
                var aquarius = picture.GetComponent<AquariusGame>();
                aquarius.aquariusMoveObj = Model(picture, "aquariusMoveObj", typeof(Animator), "polySurface71");
                aquarius.aquariusStaticObj = Add(picture, "aquariusStaticObj", Front, typeof(MeshRenderer));
                break;
            case "FishGame":
                Model(picture, "whale_star", animation, "polySurface1");
                Add(picture, "sea_spot", Front, typeof(MeshRenderer));
                Add(picture, "constellation_jingyu_001", Front, typeof(MeshRenderer));
                break;
            case "DeerGame":
                Add(picture, "lu_static", Front, typeof(MeshRenderer), typeof(AppearInTime));
                GameObject luMove = Model(picture, "lu_move", typeof(SM_rotateThis), "lu_star");
                // The engine skips Update while the script is disabled, so the model does not
                // turn.
                luMove.GetComponent<SM_rotateThis>().enabled = false;
                // Model gives its parts only a renderer, so the Animation component is added to
                // lu_star separately.
                luMove.transform.Find("lu_star").gameObject.AddComponent<Animation>();
                Add(picture, "star_explode", Front, typeof(MeshRenderer));
                break;
        }
    }

    /// <summary>A moving model in front of the picture, with a renderer on each named part.</summary>
    static GameObject Model(GameObject picture, string name, Type component, params string[] parts)
    {
        // With a null component, the model object itself has no components, and only its parts
        // have renderers. The parts sit at the model's origin.
        GameObject model = Add(picture, name, Front, component == null ? new Type[0] : new[] { component });
        foreach (string part in parts)
            Add(model, part, Vector3.zero, typeof(MeshRenderer));
        return model;
    }

    /// <summary>A star: an object whose child "Sphere" holds BallFunction and a renderer.</summary>
    static GameObject Star(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject star = Add(parent, name, localPosition);
        Add(star, "Sphere", Vector3.zero, typeof(MeshRenderer), typeof(BallFunction));
        return star;
    }

    static GameObject Add(GameObject parent, string name, Vector3 localPosition, params Type[] components)
    {
        var obj = new GameObject(name);
        // A root object is recorded so that the next Build destroys it. A child is only attached,
        // and is removed along with its root.
        if (parent == null)
            roots.Add(obj);
        else
            obj.transform.parent = parent.transform;
        // The position is relative to the parent, and the rotation is reset to identity. A caller
        // that turns or moves the object must do so after Add returns.
        obj.transform.localPosition = localPosition;
        obj.transform.localRotation = Quaternion.identity;
        foreach (Type component in components)
            obj.AddComponent(component);
        return obj;
    }
}
