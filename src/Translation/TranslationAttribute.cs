using System;

namespace MovieMaker.Translation
{
    /// <summary>
    /// Marks a text property of a view model with its key in the language file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
