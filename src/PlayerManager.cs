/// <summary>
/// Holds the player's coins, tickets, best score per map and sign data, which PlayerManager changes
/// through checked spends and plain adds.
/// </summary>
public class Player
{
    public int Coins = GameData.coins;
    public int Tickets = GameData.tickets;
    public int Score0;
    public int Score1;
    public int Score2;
    public int Year = 1;
    public int Month = 1;
    public int Day = 1;
    public int Hour;
    public int Minute;
    public int Second;
    public int SignDay;
}

public class PlayerManager
{
    public static PlayerManager Instance = new PlayerManager();
    public Player player = new Player();

    /// <summary>
    /// Spends only when the balance covers n; otherwise it returns false and leaves coins
    /// unchanged. For example, 5000 coins and a price of 10000 gives false.
    /// </summary>
    public bool GetCoins(int n)
    {
        if (player.Coins < n)
        {
            return false;
        }
        player.Coins -= n;
        return true;
    }

    /// <summary>
    /// Same rule as GetCoins: the balance is reduced only when there are enough tickets.
    /// </summary>
    public bool GetTickets(int n)
    {
        if (player.Tickets < n)
        {
            return false;
        }
        player.Tickets -= n;
        return true;
    }

    public void AddCoins(int n)
    {
        player.Coins += n;
    }

    public void AddTickets(int n)
    {
        player.Tickets += n;
    }
}
