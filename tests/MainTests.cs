using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XMMExporter.Tests
{
    public class MainTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartShowsTheMovieExportWithItsTexts()
        {
            using (Main form = new Main())
            {
                form.Show();
                Assert.Equal("eXtreme Movie Manager XML Exporter", form.Text);
                Assert.True(Find<CheckBox>(form, "chbExportMovies").Checked);
                Assert.True(Find<RadioButton>(form, "rdbAMCCompliant").Checked);
                Assert.False(Find<RadioButton>(form, "rdbXMMCompliant").Checked);
                Assert.Contains("database", Find<Label>(form, "label6").Text);
                Assert.Contains("Ant Movie Catalog", Find<Label>(form, "label4").Text);
                Assert.Contains("TV Series database", Find<Label>(form, "label5").Text);
            }
        }
    }
}
