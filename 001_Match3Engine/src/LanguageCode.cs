/*
 * The languages of the game's texts, by their two-letter codes; a code's name is also the folder of
 * its texts and the name the game shows and sends for it.
 */
public enum LanguageCode
{
    EN,
    RU,
    DE,
    FR,
    ES,
    IT,
    PT,
    NL,
    PL,
    TR,
    AR,
    JA,
    KO,
    ZH
}
