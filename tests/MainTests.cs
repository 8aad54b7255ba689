using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XMMExporter.Tests
{
    public class MainTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Main _form = new Main();

        public MainTests()
        {
            Directory.CreateDirectory(_folder);
            // The program reads Mapping.xml from its startup folder, which under the test run is
            // the test host's.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mapping.xml"),
                Path.Combine(Application.StartupPath, "Mapping.xml"), true);
            _form.Show();
            // As Application.Run does, so that the workers report back on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_folder, true);
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)_form.Controls.Find(name, true)[0];
        }

        private string OutputFile
        {
            get { return Path.Combine(_folder, "out", "XMMMoviesExport", "XMMMoviesExport.xml"); }
        }

        private static void Execute(string database, string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection("data source=" + database))
            {
                connection.Open();
                new SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        private static long Count(string database, string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection("data source=" + database))
            {
                connection.Open();
                return (long)new SQLiteCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Makes the movie database in the test folder and its cover folder, as the program finds them.
        /// </summary>
        private string MakeMovieDatabase(string inserts)
        {
            string database = Path.Combine(_folder, "movies.mdb");
            Execute(database,
                "CREATE TABLE Movies (MovieID Int, Title String, Year Int, Director String, Genre String, SubGenre String, Length Int, Rating String, Actors String, Plot String, Cover String);" +
                "CREATE TABLE TVSeriesMain (SerieID Int, Title String);" +
                "CREATE TABLE Episodes (SerieID Int, Season Int, EpisodeID Int, Title String, MovieFile1 String);" + inserts);
            Directory.CreateDirectory(Path.Combine(_folder, "movies_cover"));
            File.WriteAllText(Path.Combine(_folder, "movies_cover", "first.jpg"), "cover");
            return database;
        }

        private const string TwoMovies =
            "INSERT INTO Movies VALUES (2, 'Second', 2001, 'Dir B', 'Drama', '', 95, '', '', 'Plot B', '');" +
            "INSERT INTO Movies VALUES (1, 'First', 1999, 'Dir A', 'Action', 'Thriller', 120, '7,5', 'A|B§C|D', 'Plot A', 'first.jpg');";

        /// <summary>
        /// Sets the boxes as the dialogs would, presses Export and waits until both workers are done.
        /// </summary>
        /// <returns>The movie status as it read right after the press.</returns>
        private string Export(string movieDatabase, string output)
        {
            Find<TextBox>("txtEmmDatabase").Text = movieDatabase;
            Find<TextBox>("txtXmlExportLocation").Text = output;
            Find<Button>("btnExportEmmDatabase").PerformClick();
            string status = Find<Label>("lblExportMoviesStatus").Text;
            Stopwatch watch = Stopwatch.StartNew();
            while (Find<Label>("lblExportMoviesStatus").Text != "Done ..." || Find<Label>("lblExportSeriesStatus").Text != "Done ...")
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "the export did not finish");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return status;
        }

        [Fact]
        public void StartShowsTheMovieExportWithItsTexts()
        {
            Assert.Equal("eXtreme Movie Manager XML Exporter", _form.Text);
            Assert.True(Find<CheckBox>("chbExportMovies").Checked);
            Assert.True(Find<RadioButton>("rdbAMCCompliant").Checked);
            Assert.False(Find<RadioButton>("rdbXMMCompliant").Checked);
            Assert.Contains("database", Find<Label>("label6").Text);
            Assert.Contains("Ant Movie Catalog", Find<Label>("label4").Text);
            Assert.Contains("TV Series database", Find<Label>("label5").Text);
        }

        [Fact]
        public void ExportWritesAntMovieCatalogXmlAndCopiesTheCovers()
        {
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Exporting 2 movies ...", Export(MakeMovieDatabase(TwoMovies), Path.Combine(_folder, "out")));
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }

            XmlDocument xml = new XmlDocument();
            xml.Load(OutputFile);
            XmlNodeList movies = xml.SelectNodes("AntMovieCatalog/Catalog/Contents/Movie");
            Assert.Equal(2, movies.Count);
            XmlAttributeCollection first = movies[0].Attributes;
            Assert.Equal("1", first["Number"].Value);
            Assert.Equal("First", first["OriginalTitle"].Value);
            Assert.Equal("7.5", first["Rating"].Value);
            Assert.Equal("A (B)|C (D)|", first["Actors"].Value);
            Assert.Equal("Action;Thriller", first["Category"].Value);
            Assert.Equal("first.jpg", first["Picture"].Value);
            // A ';' input stops at its first empty column; an empty rating is written as 0.
            Assert.Equal("Drama", movies[1].Attributes["Category"].Value);
            Assert.Equal("0", movies[1].Attributes["Rating"].Value);
            Assert.True(File.Exists(Path.Combine(_folder, "out", "XMMMoviesExport", "first.jpg")));
            Assert.Equal(2, Find<ProgressBar>("prbExportMovies").Value);
        }

        [Fact]
        public void ExportInTheDatabaseFormatWritesTheRowsAsRead()
        {
            Find<RadioButton>("rdbXMMCompliant").Checked = true;
            Assert.False(Find<RadioButton>("rdbAMCCompliant").Checked);

            Export(MakeMovieDatabase(TwoMovies), Path.Combine(_folder, "out"));

            XmlDocument xml = new XmlDocument();
            xml.Load(OutputFile);
            XmlNodeList rows = xml.SelectNodes("NewDataSet/Table");
            Assert.Equal(2, rows.Count);
            Assert.Equal("1", rows[0]["MovieID"].InnerText);
            Assert.Equal("A|B§C|D", rows[0]["Actors"].InnerText);
            Assert.True(File.Exists(Path.Combine(_folder, "out", "XMMMoviesExport", "first.jpg")));
        }

        [Fact]
        public void ExportWithoutDatabaseOrMoviesWritesNothing()
        {
            Assert.Equal("No movies found.", Export("", Path.Combine(_folder, "out")));
            Assert.Equal("No movies found.", Export(MakeMovieDatabase(""), Path.Combine(_folder, "out")));
            Assert.False(Directory.Exists(Path.Combine(_folder, "out")));
        }
    }
}
