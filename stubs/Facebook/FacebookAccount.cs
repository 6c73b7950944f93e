// The account that the host gives the Facebook stand-in (the player, or a friend with the progress the game's servers hold for them); not part of the Facebook SDK.
using System.Collections.Generic;

public class FacebookAccount
{
    public FacebookAccount(string id, string name, params FacebookAccount[] friends)
    {
        Id = id;
        Name = name;
        Friends = new List<FacebookAccount>(friends);
    }

    public string Id { get; private set; }

    public string Name { get; private set; }

    public string Email { get; set; }

    public int Level { get; set; }

    public Dictionary<int, int> Scores { get; } = new Dictionary<int, int>();

    public List<FacebookAccount> Friends { get; private set; }
}
