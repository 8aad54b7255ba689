/*
 * Drives the Main form end to end. Each test gets a fresh temporary folder and a shown form,
 * builds SQLite files with the helpers, fills the form's text boxes, presses Export and pumps
 * messages until both status labels settle. It then checks the written XML, the copied covers, the
 * progress bars and the rows in the TV Series database. Tests run one at a time because they share
 * the Mapping.xml copied into Application.StartupPath, which one test deletes, and they set the
 * thread's synchronization context.
 */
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
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose bracket every test
    /// with its own folder and form.
    /// </summary>
    public class MainTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format names the folder, so runs never share files; Dispose deletes it
        /// with everything inside.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Main _form = new Main();

        public MainTests()
        {
            // The folder must exist before MakeMovieDatabase or Execute create their SQLite files
            // in it.
            Directory.CreateDirectory(_folder);
            // The program reads Mapping.xml from its startup folder, which under the test run is
            // the test host's.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mapping.xml"),
                Path.Combine(Application.StartupPath, "Mapping.xml"), true);
            // Showing the form is what lets Visible read true for its group boxes, which the start
            // test checks.
            _form.Show();
            // As Application.Run does, so that the workers report back on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            _form.Dispose();
            // The recursive delete also removes the export output and the cover folder.
            Directory.Delete(_folder, true);
        }

        private T Find<T>(string name) where T : Control
        {
            // Controls.Find searches nested containers too; a missing name throws at [0] and a
            // wrong control type throws at the cast.
            return (T)_form.Controls.Find(name, true)[0];
        }

        private string OutputFile
        {
            // The export is expected to add an XMMExporter-named subfolder, XMMMoviesExport, under
            // the chosen output folder and write the XML there.
            get { return Path.Combine(_folder, "out", "XMMMoviesExport", "XMMMoviesExport.xml"); }
        }

        /// <summary>
        /// Each call opens its own connection; without FailIfMissing, SQLite creates the file if
        /// needed, which is how the test databases come into being. System.Data.SQLite runs every
        /// semicolon-separated statement in the text.
        /// </summary>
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
                // SQLite returns count(*) as a 64-bit integer, hence the cast to long.
                return (long)new SQLiteCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Makes the movie database in the test folder and its cover folder, as the program finds them.
        /// </summary>
        private string MakeMovieDatabase(string inserts)
        {
            // Though named .mdb, this is an SQLite file; the OleDbConnection the program uses
            // opens whatever file its data source names.
            string database = Path.Combine(_folder, "movies.mdb");
            // The inserts are appended to the same batch, so an empty string gives the three
            // tables with no rows.
            Execute(database,
                "CREATE TABLE Movies (MovieID Int, Title String, Year Int, Director String, Genre String, SubGenre String, Length Int, Rating String, Actors String, Plot String, Cover String);" +
                "CREATE TABLE TVSeriesMain (SerieID Int, Title String);" +
                "CREATE TABLE Episodes (SerieID Int, Season Int, EpisodeID Int, Title String, MovieFile1 String);" + inserts);
            // The cover folder sits next to the database; only first.jpg exists, matching the
            // Cover column of movie 1, while movie 2 has none.
            Directory.CreateDirectory(Path.Combine(_folder, "movies_cover"));
            File.WriteAllText(Path.Combine(_folder, "movies_cover", "first.jpg"), "cover");
            return database;
        }

        /// <summary>
        /// Rows go in with id 2 before id 1, so the export test's check that Number "1" comes first
        /// shows the output is ordered by id. The rating '7,5' uses a comma decimal, and 'A|B§C|D'
        /// holds two name|role pairs.
        /// </summary>
        private const string TwoMovies =
            "INSERT INTO Movies VALUES (2, 'Second', 2001, 'Dir B', 'Drama', '', 95, '', '', 'Plot B', '');" +
            "INSERT INTO Movies VALUES (1, 'First', 1999, 'Dir A', 'Action', 'Thriller', 120, '7,5', 'A|B§C|D', 'Plot A', 'first.jpg');";

        private bool Running(string label)
        {
            string text = Find<Label>(label).Text;
            // A label counts as running until it reads "Done ..." or starts with "Error: "; any
            // other final text keeps Export waiting until its 30 second limit fails the test.
            return text != "Done ..." && !text.StartsWith("Error: ");
        }

        /// <summary>
        /// Sets the boxes as the dialogs would, presses Export and waits until both workers are done.
        /// </summary>
        /// <param name="fails">Whether a worker is to end in an error rather than "Done ...".</param>
        /// <returns>The movie and series statuses as they read right after the press.</returns>
        private string Export(string movieDatabase, string output, bool fails = false)
        {
            // Setting the boxes directly skips the file and folder dialogs.
            Find<TextBox>("txtEmmDatabase").Text = movieDatabase;
            Find<TextBox>("txtXmlExportLocation").Text = output;
            // PerformClick runs the click handler at once, so the label texts read next are those
            // the handler set before any worker reports back.
            Find<Button>("btnExportEmmDatabase").PerformClick();
            // The two labels are joined with a space. For example, "Exporting 2 movies ..." from
            // the movie label and "Done ..." from the unchecked series export give "Exporting 2
            // movies ... Done ...".
            string status = Find<Label>("lblExportMoviesStatus").Text + " " + Find<Label>("lblExportSeriesStatus").Text;
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents lets worker reports posted through the WindowsFormsSynchronizationContext
            // run on this thread; the short sleep keeps the loop from spinning.
            while (Running("lblExportMoviesStatus") || Running("lblExportSeriesStatus"))
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "the export did not finish");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // An error must appear in either label exactly when the caller expects one.
            Assert.Equal(fails, (Find<Label>("lblExportMoviesStatus").Text + Find<Label>("lblExportSeriesStatus").Text).Contains("Error: "));
            return status;
        }

        [Fact]
        public void StartShowsTheMovieAndSeriesExportWithTheirTexts()
        {
            Assert.Equal("eXtreme Movie Manager XML Exporter", _form.Text);
            Assert.True(Find<CheckBox>("chbExportMovies").Checked);
            Assert.True(Find<RadioButton>("rdbAMCCompliant").Checked);
            Assert.False(Find<RadioButton>("rdbXMMCompliant").Checked);
            Assert.True(Find<GroupBox>("groupBox2").Visible);
            Assert.False(Find<CheckBox>("chbExportSeries").Checked);
            Assert.Contains("database", Find<Label>("label6").Text);
            Assert.Contains("Ant Movie Catalog", Find<Label>("label4").Text);
            Assert.Contains("TV Series database", Find<Label>("label5").Text);
        }

        [Fact]
        public void ExportWritesAntMovieCatalogXmlAndCopiesTheCovers()
        {
            // With German as the default culture, new threads parse and format a comma as the
            // decimal point. The test then expects '7,5' to come out as "7.5". The finally block
            // restores the default because it is process-wide.
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Exporting 2 movies ... Done ...", Export(MakeMovieDatabase(TwoMovies), Path.Combine(_folder, "out")));
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }

            XmlDocument xml = new XmlDocument();
            xml.Load(OutputFile);
            // The Ant Movie Catalog layout nests each movie as a Movie element under
            // AntMovieCatalog/Catalog/Contents.
            XmlNodeList movies = xml.SelectNodes("AntMovieCatalog/Catalog/Contents/Movie");
            Assert.Equal(2, movies.Count);
            XmlAttributeCollection first = movies[0].Attributes;
            Assert.Equal("1", first["Number"].Value);
            Assert.Equal("First", first["OriginalTitle"].Value);
            Assert.Equal("7.5", first["Rating"].Value);
            // Each name|role pair becomes "name (role)" followed by '|', so 'A|B§C|D' gives "A
            // (B)|C (D)|".
            Assert.Equal("A (B)|C (D)|", first["Actors"].Value);
            Assert.Equal("Action;Thriller", first["Category"].Value);
            Assert.Equal("first.jpg", first["Picture"].Value);
            // A ';' input stops at its first empty column; an empty rating is written as 0.
            Assert.Equal("Drama", movies[1].Attributes["Category"].Value);
            Assert.Equal("0", movies[1].Attributes["Rating"].Value);
            Assert.True(File.Exists(Path.Combine(_folder, "out", "XMMMoviesExport", "first.jpg")));
            // The movie progress bar ends at the number of movies exported, here 2.
            Assert.Equal(2, Find<ProgressBar>("prbExportMovies").Value);

            // Without Mapping.xml the worker fails, and the status says so.
            File.Delete(Path.Combine(Application.StartupPath, "Mapping.xml"));
            // The database from the first export is reused. The constructor of the next test
            // copies Mapping.xml back with overwrite on.
            Export(Path.Combine(_folder, "movies.mdb"), Path.Combine(_folder, "out"), true);
            Assert.StartsWith("Error: ", Find<Label>("lblExportMoviesStatus").Text);
        }

        [Fact]
        public void ExportInTheDatabaseFormatWritesTheRowsAsRead()
        {
            Find<RadioButton>("rdbXMMCompliant").Checked = true;
            Assert.False(Find<RadioButton>("rdbAMCCompliant").Checked);

            Export(MakeMovieDatabase(TwoMovies), Path.Combine(_folder, "out"));

            XmlDocument xml = new XmlDocument();
            xml.Load(OutputFile);
            // NewDataSet/Table is the DataSet's default name with the "Table" that
            // OleDbDataAdapter.Fill adds, written column by column. Actors keeps its raw text in
            // this format.
            XmlNodeList rows = xml.SelectNodes("NewDataSet/Table");
            Assert.Equal(2, rows.Count);
            Assert.Equal("1", rows[0]["MovieID"].InnerText);
            Assert.Equal("A|B§C|D", rows[0]["Actors"].InnerText);
            Assert.True(File.Exists(Path.Combine(_folder, "out", "XMMMoviesExport", "first.jpg")));
        }

        [Fact]
        public void ExportWithoutDatabaseOrMoviesWritesNothing()
        {
            // An empty path and a database with an empty Movies table both report "No movies
            // found." and create no output folder.
            Assert.Equal("No movies found. Done ...", Export("", Path.Combine(_folder, "out")));
            Assert.Equal("No movies found. Done ...", Export(MakeMovieDatabase(""), Path.Combine(_folder, "out")));
            Assert.False(Directory.Exists(Path.Combine(_folder, "out")));
        }

        [Fact]
        public void SeriesExportAddsTheMissingRowsAndKeepsTheOldOnes()
        {
            // The TV Series database already holds series 5, "Old Show", with season 1 and episode
            // 1x1 in both local and online tables.
            string tvSeries = Path.Combine(_folder, "TVSeriesDatabase4.db3");
            Execute(tvSeries,
                "CREATE TABLE Local_Series (ID Int PRIMARY KEY, Parsed_Name String, ScanIgnore Int, DuplicateLocalName Int, Hidden Int);" +
                "CREATE TABLE Online_Series (ID Int PRIMARY KEY, Pretty_Name String, SortName String, OnlineDataImported Int, BannersDownloaded Int, HasLocalFiles Int, HasLocalFiles_Temp Int, GetEpisodesTimeStamp Int, UpdateBannersTimeStamp Int, WatchedFileTimeStamp Int, UnwatchedItems Int);" +
                "CREATE TABLE Season (ID String PRIMARY KEY, SeriesID Int, SeasonIndex Int, HasLocalFiles Int, HasLocalFilesTemp Int, HasOnlineEpisodes Int, HasOnlineEpisodesTemp Int, Hidden Int, UnwatchedItems Int);" +
                "CREATE TABLE Local_Episodes (EpisodeFilename String, CompositeID String PRIMARY KEY, SeriesID Int, SeasonIndex Int, EpisodeIndex Int, LocalEpisodeName String, LocalImportProcessed Int, AvailableSubtitles String, CompositeID2 String, EpisodeIndex2 Int, videoWidth Int, videoHeight Int, localPlaytime String, ext String, Removable String, StopTime String);" +
                "CREATE TABLE Online_Episodes (CompositeID String PRIMARY KEY, SeriesID Int, SeasonIndex Int, EpisodeIndex Int, EpisodeID Int, Watched Int, OnlineDataImported Int, Hidden Int, DownloadPending Int);" +
                "INSERT INTO Local_Series (ID, Parsed_Name) VALUES (5, 'Old Show');" +
                "INSERT INTO Online_Series (ID, Pretty_Name) VALUES (5, 'Old Show');" +
                "INSERT INTO Season (ID, SeriesID, SeasonIndex) VALUES ('5_s1', 5, 1);" +
                "INSERT INTO Local_Episodes (EpisodeFilename, CompositeID, SeriesID, SeasonIndex, EpisodeIndex) VALUES ('old1.avi', '5_1x1', 5, 1, 1);" +
                "INSERT INTO Online_Episodes (CompositeID, SeriesID, SeasonIndex, EpisodeIndex) VALUES ('5_1x1', 5, 1, 1);");
            // "Old Show" matches the existing series by name, so its episode goes under id 5. "New
            // Show" and "Third Show" are new.
            string movies = MakeMovieDatabase(
                "INSERT INTO TVSeriesMain VALUES (1, 'New Show');" +
                "INSERT INTO TVSeriesMain VALUES (2, 'Old Show');" +
                "INSERT INTO TVSeriesMain VALUES (3, 'Third Show');" +
                "INSERT INTO Episodes VALUES (1, 1, 1, 'Pilot', 'pilot.mkv');" +
                "INSERT INTO Episodes VALUES (1, 1, 2, 'Second', 'second.avi');" +
                "INSERT INTO Episodes VALUES (2, 1, 2, 'Old Second', 'old2.avi');" +
                "INSERT INTO Episodes VALUES (3, 2, 1, 'Other', 'other');");
            Find<CheckBox>("chbExportSeries").Checked = true;
            Find<TextBox>("txtMpTvSeriesDatabasePath").Text = tvSeries;

            // An empty output path with an empty Movies table gives "No movies found."; the series
            // worker reports the four episodes from the Episodes table.
            Assert.Equal("No movies found. Exporting 4 episodes ...", Export(movies, ""));
            Assert.Equal(4, Find<ProgressBar>("prbExportSeries").Value);

            // New series take ids counting down from the lowest existing one: "New Show" gets 4
            // and "Third Show" gets 3. Pilot is series 4, season 1, episode 1, so its CompositeID
            // is '4_1x1', and 'pilot.mkv' gives ext 'mkv'. Season ids follow '4_s1'.
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Series WHERE ID = 4 AND Parsed_Name = 'New Show'"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Online_Series WHERE ID = 4 AND Pretty_Name = 'New Show'"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Season WHERE ID = '4_s1' AND SeriesID = 4"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Episodes WHERE CompositeID = '4_1x1' AND ext = 'mkv' AND LocalEpisodeName = 'Pilot'"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Episodes WHERE CompositeID = '4_1x2' AND ext = 'avi'"));
            // The old series gains episode 1x2 under id 5 while its existing 1x1 row stays.
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Episodes WHERE CompositeID = '5_1x2' AND EpisodeFilename = 'old2.avi'"));
            // A second new series takes the next id down; a file name without a dot is its own ext.
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Series WHERE ID = 3 AND Parsed_Name = 'Third Show'"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Episodes WHERE CompositeID = '3_2x1' AND ext = 'other'"));
            Assert.Equal(1, Count(tvSeries, "SELECT count(*) FROM Local_Episodes WHERE CompositeID = '5_1x1' AND EpisodeFilename = 'old1.avi'"));
            Assert.Equal(4, Count(tvSeries, "SELECT count(*) FROM Online_Episodes WHERE CompositeID IN ('4_1x1', '4_1x2', '5_1x2', '3_2x1')"));

            // A second export of the same data adds no row.
            Export(movies, "");
            // After the rerun, the tables hold three series (5, 4, 3), three seasons (5_s1, 4_s1,
            // 3_s2) and five episodes: the old 5_1x1 plus the four added.
            Assert.Equal(3, Count(tvSeries, "SELECT count(*) FROM Local_Series"));
            Assert.Equal(3, Count(tvSeries, "SELECT count(*) FROM Online_Series"));
            Assert.Equal(3, Count(tvSeries, "SELECT count(*) FROM Season"));
            Assert.Equal(5, Count(tvSeries, "SELECT count(*) FROM Local_Episodes"));
            Assert.Equal(5, Count(tvSeries, "SELECT count(*) FROM Online_Episodes"));

            // A file that is no TV Series database fails the worker, and the status says so.
            Find<TextBox>("txtMpTvSeriesDatabasePath").Text = movies;
            // The movie database lacks the TV Series tables, so the series worker must end in an
            // error.
            Export(movies, "", true);
            Assert.StartsWith("Error: ", Find<Label>("lblExportSeriesStatus").Text);
        }
    }
}
