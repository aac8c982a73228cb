/*
 * A trigger zone: while a collider is inside, GameMgr's addTime flag is on and the game info
 * background turns green; it deactivates itself once 50 units behind the player car.
 */
using UnityEngine;

public class AddTime : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        GameMgr.Instance.addTime = true;
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.SetImgColorBgColor(Color.green);
    }

    void OnTriggerExit(Collider col)
    {
        GameMgr.Instance.addTime = false;
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.SetImgColorBgColor(Color.white);
    }

    private void Update()
    {
        if(transform.position.z - GameMgr.Instance.lineCarControl.transform.position.z < -50)
        {
            gameObject.SetActive(false);
        }
    }
}
