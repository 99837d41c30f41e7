/*
 * Handler type for language changes, passed the LanguageManager instance.
 */
using UnityEngine;

public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguage);
