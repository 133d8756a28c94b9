/// <summary>
/// The four cells of one idiom on the board, in reading order.
/// </summary>
public class Idiom
{
    public CheackBut[] idiom;

    public Idiom(CheackBut[] idiom)
    {
        this.idiom = idiom;
    }
}
