using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MovieMaker.Translation
{
    /// <summary>
    /// Base of the module's view models: raises PropertyChanged, and fills every [Translation] property
    /// from the module's language file when constructed.
    /// </summary>
    public class TranslationViewModel : INotifyPropertyChanged, IDisposable
    {
        private const string LanguageResource = "MovieMaker.CropModule.Languages.en-US.lang";
        private static readonly Dictionary<string, string> _Texts = LoadTexts();

        public event PropertyChangedEventHandler PropertyChanged;

        public TranslationViewModel()
        {
            foreach (var property in GetType().GetProperties())
            {
                var translation = property.GetCustomAttribute<TranslationAttribute>();
                if (translation != null)
                {
                    property.SetValue(this, GetText(translation.Key));
                }
            }
        }

        /// <summary>
        /// The text of the key, or the key itself when the language file does not hold it.
        /// </summary>
        public static string GetText(string key)
        {
            return _Texts.TryGetValue(key, out var text) ? text : key;
        }

        public virtual void Dispose()
        {
            PropertyChanged = null;
        }

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The language file holds one "key=value" a line.
        /// </summary>
        private static Dictionary<string, string> LoadTexts()
        {
            var texts = new Dictionary<string, string>();
            using (var reader = new StreamReader(typeof(TranslationViewModel).Assembly.GetManifestResourceStream(LanguageResource)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var pair = line.Split(new[] { '=' }, 2);
                    if (pair.Length == 2)
                    {
                        texts[pair[0].Trim()] = pair[1].Trim();
                    }
                }
            }
            return texts;
        }
    }
}
