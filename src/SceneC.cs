/*
 * Loads the scene named by a button's string argument, but only for "Main1" or "Start"; any other
 * name does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneC : MonoBehaviour
{
    public void OnClick(string name)
    {
        switch(name)
        {
            case "Main1":
                SceneManager.LoadScene("Main1");
                break;
            case "Start":
                SceneManager.LoadScene("Start");
                break;
        }
    }
}
