/*
 * Base class for the scene tests: each test gets a fresh temporary folder holding copies of the
 * top-level files in dir/ and everything under Resources/, found by walking up from the test
 * binaries. The folder becomes the process's working directory and the scene is then built, so the
 * code under test reads and writes only the copies. Dispose undoes both steps. The working
 * directory is shared by the whole process, which is why the assembly attribute turns off parallel
 * test runs. Run, ReadData, WriteData, Find and Crosshair are helpers that the test classes call
 * after construction.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene in a temporary folder that holds a copy of dir/ and Resources/.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string previous = Directory.GetCurrentDirectory();
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        string root = AppContext.BaseDirectory;
        // If no parent up to the filesystem root holds dir/options.txt, GetDirectoryName returns
        // null and the Path.Combine call throws ArgumentNullException.
        while (!File.Exists(Path.Combine(root, "dir", "options.txt")))
        {
            root = Path.GetDirectoryName(root);
        }
        // Only the top level of dir/ is copied, but Resources/ is copied with all subfolders; the
        // relative path keeps the "dir" or "Resources" prefix, which ReadData and WriteData rely
        // on.
        foreach (string file in Directory.GetFiles(Path.Combine(root, "dir")).Concat(Directory.GetFiles(Path.Combine(root, "Resources"), "*", SearchOption.AllDirectories)))
        {
            string target = Path.Combine(folder, Path.GetRelativePath(root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        // Set before Host.Build, so relative paths used while building resolve inside the copy.
        Directory.SetCurrentDirectory(folder);
        Host.Build();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected string ReadData(string name)
    {
        return File.ReadAllText(Path.Combine(folder, "dir", name));
    }

    protected void WriteData(string name, string text)
    {
        File.WriteAllText(Path.Combine(folder, "dir", name), text);
    }

    protected static T Find<T>(string name) where T : class
    {
        return Host.Nearest(name, false).GetComponent<T>();
    }

    protected static GameObject Crosshair()
    {
        // The crosshair is taken as the last scene object on layer 31.
        return PlayerLoop.sceneObjects.Last(o => o.layer == 31);
    }

    public void Dispose()
    {
        // The working directory is restored first because the temporary folder is still the
        // current directory until this line.
        Directory.SetCurrentDirectory(previous);
        Directory.Delete(folder, true);
    }
}
