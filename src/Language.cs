// Game language; the values are AC's language indices (0 Russian, 1 English) and are stored in PlayerPrefs.
public enum Language
{
    Russian,
    English
}
