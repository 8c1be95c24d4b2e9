using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests never share the engine's static state at once.
public class Jobs
{
    [Fact]
    public void ButtonsLoadTheirSceneOnly()
    {
        var buttons = new GameObject("Canvas").AddComponent<SceneC>();
        foreach (var name in new[] { "Main1", "Start" })
        {
            buttons.OnClick(name);
            Assert.Equal(name, SceneManager.requested);
        }
        SceneManager.requested = null;
        buttons.OnClick("Quit");
        Assert.Null(SceneManager.requested);
    }
}
