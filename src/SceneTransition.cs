/*
 * Stores the most recently awoken instance in Instance and shows or hides itself together with
 * activeObj. Start hides both.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour
{
    public static SceneTransition Instance;

    public GameObject activeObj;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        TurnOff();
    }

    public void TurnOn()
    {
        activeObj.SetActive( true );
        gameObject.SetActive( true );
    }

    public void TurnOff()
    {
        activeObj.SetActive( false );
        gameObject.SetActive( false );
    }
}
