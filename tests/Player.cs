using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one world and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene, built without UseTime, as the player would: head angles, the gaze
/// pointer and time, through the example's own commands.
/// </summary>
class Player
{
    public readonly GameObject Head;
    readonly Viewer viewer;

    public Player()
    {
        // What a fresh start of the game has.
        BallFunction.enable = false;
        CheckObj.restart = false;
        Head = GameScene.Build();
        viewer = new Viewer(Head);
    }

    public static GameManager Manager => GameManager.Instance;

    public static BaseGameFrame.BaseGameFrame Current => Manager.baseGameFrameList[Manager.curFrameIndex];

    public void Do(string format, params object[] args) => viewer.Do(string.Format(CultureInfo.InvariantCulture, format, args));

    public void Wait(double seconds) => Do("wait {0}", seconds);

    public void StartByGaze()
    {
        Wait(0.2);
        Do("gaze start");
        Wait(2);
        Do("gaze");
        Wait(3.2);
    }

    /// <summary>
    /// Turns the head so that the marks, which move with it, lie on the frame's stars, and returns
    /// the star under each mark. The head turns by pitch and yaw alone, so the angles follow from
    /// one mark and the star it must cover.
    /// </summary>
    public BallFunction[] Cover(BaseGameFrame.BaseGameFrame frame)
    {
        var marks = CheckObj.Instance.objList.Select(mark => mark.transform.localPosition).ToList();
        foreach (var star in frame.ballFunctionList)
        {
            Vector3 u = Unit(marks[0]), v = Unit(star.transform.position);
            double wz = Math.Sqrt(1 - u.x * u.x - v.y * v.y);
            float pitch = Degrees(Math.Atan2(wz, v.y) - Math.Atan2(u.z, u.y));
            float yaw = Degrees(Math.Atan2(v.x, v.z) - Math.Atan2(u.x, wz));
            Quaternion head = Quaternion.Euler(pitch, yaw, 0);
            var under = marks.Select(mark => frame.ballFunctionList.FirstOrDefault(s => Angle(head * mark, s.transform.position) < 0.3)).ToArray();
            if (under.All(s => s != null))
            {
                Do("look {0} {1}", pitch, yaw);
                return under;
            }
        }
        throw new InvalidOperationException("no head angles put the marks on the stars");
    }

    /// <summary>Covers the marks until the current picture links a star.</summary>
    public void Link()
    {
        var frame = Current;
        int count = frame.curActiveCount;
        Cover(frame);
        for (int i = 0; i < 50 && frame.curActiveCount == count; i++)
            Wait(0.1);
        Assert.NotEqual(count, frame.curActiveCount);
    }

    public void PlayAll()
    {
        while (Manager.curFinishCount < Manager.baseGameFrameList.Count)
            Link();
    }

    /// <summary>The lines that the game writes out (sounds, animations) while the action runs.</summary>
    public static string[] Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    static Vector3 Unit(Vector3 v) => v * (1 / Length(v));

    static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    static float Degrees(double radians) => (float)(radians * 180 / Math.PI);

    static double Angle(Vector3 a, Vector3 b)
    {
        Vector3 u = Unit(a), v = Unit(b);
        return Degrees(Math.Acos(Math.Min(1, u.x * v.x + u.y * v.y + u.z * v.z)));
    }
}
