/*
 * Loads a key=value text dictionary for a language and answers text lookups from it. Initialize
 * replaces the mapping, resolves the language to an asset via GetDictionary and parses it in
 * LoadDictionary. It then records the language and raises LanguageChanged. GetDictionary falls
 * back to the English dictionary both for an unlisted language code and for a missing asset.
 * Lookups before the first Initialize throw NullReferenceException because the mapping is created
 * only there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public class VocabularyService : IVocabularyService
    {
        private Dictionary<string, string> languagesMappings;
        private Dictionary<string, string> availableLanguages;
        private string currentLanguage;

        [Inject]
        public global::Assets.Scripts.Billiards.App.Services.Assets.IAssetsRepository AssetsRepository { get; set; }

        public VocabularyService()
        {
            // Keys are the lowercased part of a language code before the first underscore; values
            // form the asset name suffix.
            availableLanguages = new Dictionary<string, string> { { "en", "en_us" }, { "pl", "pl_pl" }, { "pt", "pt_br" }, { "es", "es_es" },
                                                                   { "de", "de_de" }, { "it", "it_it" }, { "fr", "fr_fr" }, { "ru", "ru_ru" },
                                                                   { "tr", "tr_tr" }, { "th","th_th" }, { "ro", "ro_ro" } };
        }

        public event System.Action<string> LanguageChanged;

        public string CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }
        }

        public void Initialize(string language)
        {
            // A fresh dictionary drops the previous language's entries, so a key missing from the
            // new file returns the key itself in GetIDS rather than the old text.
            languagesMappings = new Dictionary<string, string>();
            LoadDictionary(language);
            // The argument is stored and raised as given, not the resolved asset, so "xx" stays
            // "xx" even though English is loaded.
            currentLanguage = language;

            if (LanguageChanged != null)
            {
                LanguageChanged(language);
            }
        }

        public bool HasIDS(string ids)
        {
            return languagesMappings.ContainsKey(ids);
        }

        public string GetIDS(string ids)
        {
            if(languagesMappings.ContainsKey(ids))
                return languagesMappings[ids];

            // Missing keys return the key itself, so untranslated text shows its id rather than
            // null.
            return ids;
        }

        private void LoadDictionary(string language)
        {
            TextAsset textAsset = GetDictionary(language);

            if (textAsset != null)
            {
                string[] lines = textAsset.text.Split('\n');

                foreach (string line in lines)
                {
                    string[] ids_value = line.Split('=');

                    // Only lines with exactly one '=' are kept: blank lines and lines whose value
                    // contains '=' are skipped, and a repeated key keeps its last value.
                    if (ids_value.Length == 2)
                    {
                        // A literal backslash-n written in the file becomes a real newline in the
                        // value.
                        languagesMappings[ids_value[0]] = ids_value[1].Replace("\\n", "\n");
                    }
                }
            }

        }

        private TextAsset GetDictionary(string language)
        {
            // Example: "pt_BR" becomes "pt_br", key "pt", asset "Languages/vocabulary_pt_br";
            // "xx_YY" has no entry and loads "Languages/vocabulary_en_us".
            string[] splittedLanguge = language.ToLower().Split('_');
            string lKey = splittedLanguge[0];

            string lDictionaryAssetName = "vocabulary_en_us";

            if (availableLanguages.ContainsKey(lKey))
                lDictionaryAssetName = "vocabulary_" + availableLanguages[lKey];

            TextAsset lTextAsset = AssetsRepository.GetByName<TextAsset>("Languages/" + lDictionaryAssetName);
            // If the asset is missing, English is tried. If that is missing too, null is returned
            // and LoadDictionary leaves the mapping empty.
            if (lTextAsset == null)
            {
                lTextAsset = AssetsRepository.GetByName<TextAsset>("Languages/" + "vocabulary_en_us");
            }

            return lTextAsset;
        }
    }
}
