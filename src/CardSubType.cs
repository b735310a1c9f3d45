//none : le hero avant sa specialisation, et les cartes ou armes sans specialisation
public enum CardSubType
{
    none,
    spec1,
    spec2
}
