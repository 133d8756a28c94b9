/// <summary>
/// Four grades, numbered 0 to 3 in declared order, def first.
/// </summary>
public enum SignInShowGrade
{
    def,
    tong,
    yin,
    jin
}
