/*
 * Shows the help canvas when the scene starts. Coming from no scene, Game or Result starts the
 * game at once; otherwise time stops until a pointer press calls Begin, hides this object and
 * restores time scale 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameHelp : MonoBehaviour, IPointerDownHandler
{
    private void Start()
    {
        GetComponent<Canvas>().enabled = true;
        
        if (SceneNavigator.Instance.BeforeSceneName.AnyEqual(string.Empty, "Game", "Result"))
        {
            GameStart();
        }
        else
        {
            Time.timeScale = 0f;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        GameStart();
    }

    private void GameStart()
    {
        GameManager.Instance.Begin();
        gameObject.SetActive(false);
        Time.timeScale = 1f;
    }
}
