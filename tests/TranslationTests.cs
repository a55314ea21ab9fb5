/*
 * Checks that a Translation attribute fills a property from the language file. It also checks that
 * GetText translates known keys but hands back unknown names, such as "16:9", unchanged.
 */
using MovieMaker.Translation;
using Xunit;

namespace MovieMaker.CropModule.Tests
{
    public class TranslationTests
    {
        private class Labels : TranslationViewModel
        {
            [Translation("Common_OK")]
            public string OK_Name { get; private set; }
        }

        [Fact]
        public void LabelsAndTheOriginalRatioComeFromTheLanguageFileAndOtherNamesStay()
        {
            Assert.Equal("OK", new Labels().OK_Name);
            Assert.Equal("Original", TranslationViewModel.GetText("CropView_Original_Ratio"));
            Assert.Equal("16:9", TranslationViewModel.GetText("16:9"));
        }
    }
}
