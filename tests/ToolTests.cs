/*
 * Checks two editor tools in the Home scene: Cmh saves numbered PNG shots only while snap is set,
 * and EditorGrid rounds x and y to cell_size.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    [Fact]
    public void CmhWritesAShotEveryTwoSecondsOnlyWhenSnapIsOn()
    {
        Game.Start("Home");
        string folder = Path.Combine(Path.GetTempPath(), "cmh-" + Path.GetRandomFileName());
        var cmh = new GameObject("Cmh").AddComponent<Cmh>();
        cmh.folder = folder;
        cmh.snap = true;
        Host.Run(5);
        string[] shots = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
        // Five seconds at one shot every two seconds gives shots at 2 and 4 seconds, so two files.
        Assert.Equal(2, shots.Length);
        Assert.All(shots, s => Assert.Matches(@"^\d{4} shot\.png$", s));

        cmh.snap = false;
        Host.Run(5);
        Assert.Equal(2, Directory.GetFiles(folder).Length);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void EditorGridSnapsXAndYToTheCell()
    {
        Game.Start("Home");
        var grid = new GameObject("Grid").AddComponent<EditorGrid>();
        grid.cell_size = 0.5f;
        grid.transform.position = new Vector3(1.3f, 2.74f, 5);
        Host.Step();
        // With 0.5 cells, 1.3 rounds to 1.5 and 2.74 to 2.5, while z stays 5.
        Assert.Equal(new Vector3(1.5f, 2.5f, 5), grid.transform.position);
    }
}
