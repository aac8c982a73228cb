/*
 * Answers the map picker: a map button selects that map and loads the Game scene, Back hides the
 * panel, and every event plays the click sound.
 */
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    public void ShowScene()
    {
        ViewComponent.MapName = MapManager.Instance.currentMap.name;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Map:
                // The digit from the button indexes the maps list directly, which matches because
                // map ids equal their positions.
                MapManager.Instance.currentMap = MapManager.Instance.maps[(int)o];
                SceneManager.LoadScene("Game");
                break;
            case ViewEvent.Back:
                HidePanel();
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
