/// <summary>
/// An idiom and its meaning, shown when its item on the level-won board is clicked.
/// </summary>
public class IdiomExplain
{
    public string idiom;
    public string meaning;

    public IdiomExplain(string idiom, string meaning)
    {
        this.idiom = idiom;
        this.meaning = meaning;
    }
}
