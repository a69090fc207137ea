/*
 * Contract for localized text. It is initialized with a language, looks up strings by IDS key, and
 * raises LanguageChanged with the new language.
 */
using System;

namespace Assets.Scripts.Billiards.App.Services
{
    public interface IVocabularyService
    {
        event Action<string> LanguageChanged;
        string CurrentLanguage { get; }
        void Initialize(string language);
        bool HasIDS(string ids);
        string GetIDS(string ids);
    }
}
