/*
 * Runs a coin lottery. StartBonusGame clears IsOK and starts a coroutine that waits 2 s, adds a
 * random entry of GameData.prizes to the player's coins, refreshes the garage coin text and shows
 * a tip. IsOK is set back to true only once the prize is paid.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The lottery: a draw takes 2 s and wins coins.
/// </summary>
public class Bonus : MonoBehaviour
{
    public bool IsOK = true;

    public void StartBonusGame()
    {
        IsOK = false;
        StartCoroutine(Draw());
    }

    IEnumerator Draw()
    {
        yield return new WaitForSeconds(2);
        int prize = GameData.prizes[Random.Range(0, GameData.prizes.Length)];
        PlayerManager.Instance.AddCoins(prize);
        ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("+" + prize + " Coins");
        IsOK = true;
    }
}
