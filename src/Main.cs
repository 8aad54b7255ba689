/*
 * Exports data from the EMM Access database chosen on the form. The export button copies the three
 * paths from the text boxes into fields. It then sizes each progress bar by running the same query
 * its worker will run, and starts two BackgroundWorkers. The movie worker copies cover files and
 * writes either an attribute-per-field XML driven by Mapping.xml or the DataSet's own XML. The
 * series worker loads five tables from the TV series SQLite file, adds any missing series, season
 * and episode rows for each EMM episode, and writes them back through adapters kept in fields.
 * Each worker reports one step per row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace XMMExporter
{
    /// <summary>
    /// This class implements the form for the export of EMM movies and series
    /// </summary>
    public partial class Main : Form
    {
        #region Private fields

        /// <summary>
        /// Set only in btnExportEmmDatabase_Click from the text box; the Retrieve methods read it
        /// on both the UI thread and the worker threads.
        /// </summary>
        private string _emmDatabasePath;
        /// <summary>
        /// SQLite file that both RetrieveTvSeries and SaveTvSeries open; RetrieveSeries also
        /// returns null when this is empty.
        /// </summary>
        private string _mpTvSeriesDatabasePath;
        /// <summary>
        /// Folder under which the XMMMoviesExport subfolder is created; an empty value makes
        /// RetrieveMovies return null, so no movie export happens.
        /// </summary>
        private string _exportPath;

        /// <summary>
        /// The five adapters are created in RetrieveTvSeries and reused by SaveTvSeries. Their
        /// update commands come from SQLiteCommandBuilder, so RetrieveTvSeries must run before
        /// SaveTvSeries.
        /// </summary>
        private SQLiteDataAdapter _tvSeriesSerieAdapter;
        private SQLiteDataAdapter _tvSeriesSeasonAdapter;
        private SQLiteDataAdapter _tvSeriesEpisodeAdapter;
        private SQLiteDataAdapter _tvSeriesOnlineSerieAdapter;
        private SQLiteDataAdapter _tvSeriesOnlineEpisodeAdapter;

        #endregion
        /// <summary>
        /// InitializeComponent also wires the Load, Click, CheckedChanged and worker events, so
        /// Main_Load runs only after this.
        /// </summary>
        public Main()
        {
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Open dialog to select the EMM database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectEmmDatabase_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves selFileName empty, so the text box is cleared rather
            // than kept.
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "mdb files (*.mdb)|*.mdb|All files (*.*)|*.*";
            openFile.Title = "Select a EMM database";
            String selFileName = String.Empty;
            DialogResult dr = openFile.ShowDialog();
            if (dr == DialogResult.OK)
            {
                selFileName = openFile.FileName;
            }

            // Only the text box changes here; the path reaches _emmDatabasePath when Export is
            // clicked.
            txtEmmDatabase.Text = selFileName;
        }

        /// <summary>
        /// Open dialog to select the Media Portal Tv Series database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectMpTvSeriesDatabase_Click(object sender, EventArgs e)
        {
            // As with the EMM dialog, cancelling clears the text box, including the default path
            // set in Main_Load.
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "db3 files (*.db3)|*.db3|All files (*.*)|*.*";
            openFile.Title = "Select the Media Portal Tv Series database";
            String selFileName = String.Empty;
            DialogResult dr = openFile.ShowDialog();
            if (dr == DialogResult.OK)
            {
                selFileName = openFile.FileName;
            }

            txtMpTvSeriesDatabasePath.Text = selFileName;
        }

        /// <summary>
        /// Open dialog to select the directory for output
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectOutputDestination_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            String selDir = String.Empty;

            DialogResult dr = folderBrowserDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                selDir = folderBrowserDialog.SelectedPath;
            }

            // Cancelling also clears the box, and an empty export path later disables the movie
            // export in RetrieveMovies.
            txtXmlExportLocation.Text = selDir;
        }

        /// <summary>
        /// Starts the Exports
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportEmmDatabase_Click(object sender, EventArgs e)
        {
            // The fields must be set before the Prepare and Export calls, because both Retrieve
            // methods read them and not the text boxes.
            _emmDatabasePath = txtEmmDatabase.Text;
            _mpTvSeriesDatabasePath = txtMpTvSeriesDatabasePath.Text;
            _exportPath = txtXmlExportLocation.Text;

            // The Prepare calls run on the UI thread and query the EMM database once each to size
            // the progress bars; the workers query it again.
            PrepareExportMovies();
            PrepareExportSeries();

            // Both workers start back to back and run at the same time. Clicking again while
            // either is busy makes RunWorkerAsync throw InvalidOperationException.
            ExportMovies();
            ExportSeries();
        }

        /// <summary>
        /// Get emm movies data from _emmDatabasePath.
        /// </summary>
        /// <returns>The recordset or null.</returns>
        public DataSet RetrieveMovies()
        {
            // Returns null without touching the database when either path is empty; callers treat
            // null as "No movies found".
            if ((_emmDatabasePath == String.Empty) || (_exportPath == String.Empty))
            {
                return null;
            }

            String connString;

            connString = String.Format("Provider=Microsoft.JET.OLEDB.4.0;data source={0}", _emmDatabasePath);

            OleDbConnection myConnection = new OleDbConnection(connString);
            // The connection is opened before the try, so an open failure skips the finally; the
            // fill itself is wrapped so the connection closes even if the query throws.
            myConnection.Open();
            DataSet myDataSet = new DataSet();
            OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter("Select * from Movies order by MovieID", myConnection);

            try
            {
                myOleDbDataAdapter.Fill(myDataSet);
            }
            finally
            {
                myConnection.Close();
            }

            // no movies got found
            if (myDataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            return myDataSet;
        }

        /// <summary>
        /// Gets every EMM episode joined to its series row, or null when either the EMM path or the
        /// TV series path is empty or no episode exists. Rows come ordered by series, then episode,
        /// which sets the order in which bgwSeries_DoWork adds series and seasons.
        /// </summary>
        public DataSet RetrieveSeries()
        {
            if ((_emmDatabasePath == String.Empty) || (_mpTvSeriesDatabasePath == String.Empty))
            {
                return null;
            }

            String connString;

            connString = String.Format("Provider=Microsoft.JET.OLEDB.4.0;data source={0}", _emmDatabasePath);

            OleDbConnection myConnection = new OleDbConnection(connString);
            myConnection.Open();
            DataSet myDataSet = new DataSet();
            // Both tables share column names such as SerieID and Title. bgwSeries_DoWork therefore
            // reads them with table-qualified names like "TVSeriesMain.Title" and
            // "Episodes.Title".
            OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter("Select * from Episodes inner join TVSeriesMain on Episodes.SerieID = TVSeriesMain.SerieID" +
                " order by Episodes.SerieID, Episodes.EpisodeID", myConnection);

            try
            {
                myOleDbDataAdapter.Fill(myDataSet);
            }
            finally
            {
                myConnection.Close();
            }

            // no episodes got found
            if (myDataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            return myDataSet;
        }

       /// <summary>
       /// Loads the five TV series tables into separate DataSets and keeps an adapter for each in
       /// the fields, so SaveTvSeries can write the changed DataSets back. The connection is closed
       /// on return; the adapters keep a reference to it for later Update calls.
       /// </summary>
       public void RetrieveTvSeries(out DataSet tvSeriesSerieDataSet,out DataSet tvSeriesOnlineSerieDataSet,
            out DataSet tvSeriesSeasonDataSet,out DataSet tvSeriesEpisodeDataSet, out DataSet tvSeriesOnlineEpisodeDataSet )
        {
            String connString;

            connString = String.Format("data source={0};", _mpTvSeriesDatabasePath);

            SQLiteConnection myConnection = new SQLiteConnection(connString);
            myConnection.Open();

            tvSeriesOnlineSerieDataSet = new DataSet();
            tvSeriesSerieDataSet = new DataSet();
            tvSeriesSeasonDataSet = new DataSet();
            tvSeriesEpisodeDataSet = new DataSet();
            tvSeriesOnlineEpisodeDataSet = new DataSet();

            _tvSeriesSerieAdapter = new SQLiteDataAdapter("Select * from Local_Series order by Id", myConnection);
            // The builder is not stored. Constructing it attaches it to the adapter, and it
            // supplies the INSERT, UPDATE and DELETE commands that Update uses.
            new SQLiteCommandBuilder(_tvSeriesSerieAdapter);
            _tvSeriesSerieAdapter.Fill(tvSeriesSerieDataSet);

            _tvSeriesOnlineSerieAdapter = new SQLiteDataAdapter("Select * from Online_Series order by Id", myConnection);
            new SQLiteCommandBuilder(_tvSeriesOnlineSerieAdapter);
            _tvSeriesOnlineSerieAdapter.Fill(tvSeriesOnlineSerieDataSet);
           

            // Sorting by SeriesId and SeasonIndex keeps seasons grouped per series; lookups later
            // use Select, so the order does not affect matching.
            _tvSeriesSeasonAdapter = new SQLiteDataAdapter("Select * from Season order by SeriesId, SeasonIndex", myConnection);
            new SQLiteCommandBuilder(_tvSeriesSeasonAdapter);
            _tvSeriesSeasonAdapter.Fill(tvSeriesSeasonDataSet);

            _tvSeriesEpisodeAdapter = new SQLiteDataAdapter("Select * from Local_Episodes order by SeriesId, SeasonIndex, EpisodeIndex", myConnection);
            new SQLiteCommandBuilder(_tvSeriesEpisodeAdapter);
            // Must be set before Fill. With it false, the rows read stay in the Added state
            // instead of Unchanged, which SaveTvSeries relies on.
            _tvSeriesEpisodeAdapter.AcceptChangesDuringFill = false;
            _tvSeriesEpisodeAdapter.Fill(tvSeriesEpisodeDataSet);

            _tvSeriesOnlineEpisodeAdapter = new SQLiteDataAdapter("Select * from Online_Episodes order by SeriesId, SeasonIndex, EpisodeIndex", myConnection);
            new SQLiteCommandBuilder(_tvSeriesOnlineEpisodeAdapter);
            _tvSeriesOnlineEpisodeAdapter.Fill(tvSeriesOnlineEpisodeDataSet);


            myConnection.Close();
        }


        public void SaveTvSeries(DataSet tvSeriesSerieDataSet, DataSet tvSeriesOnlineSerieDataSet,
            DataSet tvSeriesSeasonDataSet, DataSet tvSeriesEpisodeDataSet, DataSet tvSeriesOnlineEpisodeDataSet)
        {
           
            // This connection only runs the DROP and CREATE batch. Each adapter's Update uses the
            // connection set up in RetrieveTvSeries, which DbDataAdapter opens and closes itself
            // when it is closed.
            String connString = String.Format("data source={0};", _mpTvSeriesDatabasePath);

            SQLiteConnection myConnection = new SQLiteConnection(connString);
            myConnection.Open();

            SQLiteCommand cmd = new SQLiteCommand(myConnection);

            // local_episodes is created anew. RetrieveTvSeries keeps the rows it read as new rows,
            // so Update writes them back along with the added ones.
            String cmdText = "DROP TABLE local_episodes;";
            // The recreated table declares CompositeID as PRIMARY KEY, so two rows with the same
            // composite id in the DataSet make the episode Update throw.
            cmdText += "CREATE TABLE local_episodes (EpisodeFilename String, CompositeID String PRIMARY KEY, SeriesID Int, SeasonIndex Int, EpisodeIndex Int, LocalEpisodeName String, LocalImportProcessed Int, AvailableSubtitles String, CompositeID2 String, EpisodeIndex2 Int, videoWidth Int, videoHeight Int, localPlaytime String, ext String, Removable String, StopTime String);";
            cmdText += "CREATE INDEX epComp1 ON local_episodes(CompositeID ASC);";
            cmdText += "CREATE INDEX epComp2 ON local_episodes(CompositeID2 ASC);";
            cmd.CommandText = cmdText;
            cmd.ExecuteNonQuery();
            
            // Episodes are written first, right after the table is recreated; then online
            // episodes, seasons, local series and online series. Each Update only sends rows whose
            // state is not Unchanged.
            _tvSeriesEpisodeAdapter.Update(tvSeriesEpisodeDataSet);
            _tvSeriesOnlineEpisodeAdapter.Update(tvSeriesOnlineEpisodeDataSet);
            _tvSeriesSeasonAdapter.Update(tvSeriesSeasonDataSet);
            _tvSeriesSerieAdapter.Update(tvSeriesSerieDataSet);
            _tvSeriesOnlineSerieAdapter.Update(tvSeriesOnlineSerieDataSet);
          
            myConnection.Close();
        }

        
        /// <summary>
        /// Prepare progressbar movie export 
        /// </summary>
        public void PrepareExportMovies()
        {
            // With the box unchecked, no query runs and the label shows "Done ..." at once;
            // bgwMovies_DoWork checks the same box and does nothing.
            if (chbExportMovies.Checked)
            {

                DataSet ds = RetrieveMovies();

                if (ds != null)
                {
                    int rowCount = ds.Tables[0].Rows.Count;

                    // The bar runs from 1 to rowCount and starts at 1. With 3 rows, the three
                    // PerformStep calls move it 1→2→3→3, since PerformStep stops at Maximum.
                    prbExportMovies.Minimum = 1;
                    prbExportMovies.Step = 1;
                    prbExportMovies.Maximum = rowCount;
                    prbExportMovies.Value = prbExportMovies.Minimum;
                    lblExportMoviesStatus.Text = String.Format("Exporting {0} movies ...", rowCount);
                }
                else
                {
                    lblExportMoviesStatus.Text = "No movies found.";
                }
            }
            else
            {
                lblExportMoviesStatus.Text = "Done ...";
            }

        }
        
        /// <summary>
        /// Prepare progressbar tvseries export 
        /// </summary>
        public void PrepareExportSeries()
        {
            // Same scheme as PrepareExportMovies, counted in joined episode rows. RetrieveSeries
            // returns null when the TV series path is empty, which shows "No episodes found.".
            if (chbExportSeries.Checked)
            {

                DataSet ds = RetrieveSeries();

                if (ds != null)
                {
                    int rowCount = ds.Tables[0].Rows.Count;

                    prbExportSeries.Minimum = 1;
                    prbExportSeries.Step = 1;
                    prbExportSeries.Maximum = rowCount;
                    prbExportSeries.Value = prbExportSeries.Minimum;
                    lblExportSeriesStatus.Text = String.Format("Exporting {0} episodes ...", rowCount);
                }
                else
                {
                    lblExportSeriesStatus.Text = "No episodes found.";
                }
            }
            else
            {
                lblExportSeriesStatus.Text = "Done ...";
            }

        }

        /// <summary>
        /// Gets next free ID from dataSet (Must be used for sort ascending ID)
        /// </summary>
        /// <returns>Next free ID</returns>
        private int GetNextFreeId(DataSet dataset)
		{
            // Relies on the table being sorted by ascending Id, so row 0 holds the smallest Id.
            // With row 0 at Id 5 the result is 4; the caller inserts the new row at index 0, so
            // the next call gives 3. An empty table gives -1, so new series ids always count down.
            int nextId = -1;
            if (dataset.Tables[0].Rows.Count != 0)
            {
                // The direct int cast requires the Id column to be loaded as Int32; another
                // numeric type throws InvalidCastException here.
                nextId = (int)dataset.Tables[0].Rows[0]["Id"];
                nextId--;
            }
            return nextId;
        }

        #endregion

        #region Form related events

        /// <summary>
        /// When this button becomes checked, the other is cleared. That fires the other handler,
        /// which does nothing because its button is now unchecked, so the two handlers do not loop.
        /// </summary>
        private void rdbAMCCompliant_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbAMCCompliant.Checked)
            {
                rdbAMCCompliant.Checked = true;
                rdbXMMCompliant.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of rdbAMCCompliant_CheckedChanged; exactly one of the two buttons stays checked,
        /// and bgwMovies_DoWork only tests rdbAMCCompliant.
        /// </summary>
        private void rdbXMMCompliant_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbXMMCompliant.Checked)
            {
                rdbAMCCompliant.Checked = false;
                rdbXMMCompliant.Checked = true;
            }
        }

		#endregion

		#region Private methods

		/// <summary>
		/// Starts the export for movies
		/// </summary>
		private void ExportMovies()
        {
            // Runs bgwMovies_DoWork on a pool thread; progress and completion handlers run back on
            // the UI thread.
            bgwMovies.RunWorkerAsync();
        }

        /// <summary>
        /// Starts the export for series
        /// </summary>
        private void ExportSeries()
        {
            bgwSeries.RunWorkerAsync();
        }

        #endregion

        #region Background movie worker threads

        /// <summary>
        /// Reads the check box and radio buttons from the worker thread and queries the database
        /// again rather than reusing the DataSet from PrepareExportMovies. Any exception thrown
        /// here ends the worker and surfaces as e.Error in bgwMovies_RunWorkerCompleted.
        /// </summary>
        private void bgwMovies_DoWork(object sender, DoWorkEventArgs e)
        {
            if (chbExportMovies.Checked)
            {

                DataSet ds = RetrieveMovies();

                if (ds != null)
                {
                    // create export folder
                    Directory.CreateDirectory(String.Format("{0}\\XMMMoviesExport", _exportPath));

                    //If Ant Movie Catalog compliant XML is selected
                    if (rdbAMCCompliant.Checked)
                    {

                        // Ant Movie Export variables
                        XmlDocument xmlAMC = new XmlDocument();
                        // Mapping.xml lists Field elements, each with an Input naming an EMM
                        // column (or several joined by ';') and an Output naming the XML attribute
                        // to write.
                        XmlDocument mapping = new XmlDocument();
                        XmlNode nodeAMC = xmlAMC.CreateElement("AntMovieCatalog");
                        XmlNode nodeAMCCatalog = xmlAMC.CreateElement("Catalog");
                        XmlNode nodeAMCCatalogContents = xmlAMC.CreateElement("Contents");
                        XmlNode nodeMovie;

                        // Loaded from the program's startup folder; a missing file throws and ends
                        // the export before any movie node is written.
                        mapping.Load(Application.StartupPath + "\\Mapping.xml");

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // Covers are copied in both export formats, before the XML for the row
                            // is built.
                            string coverFileName = dr["Cover"].ToString();

                            if (coverFileName != String.Empty)
                            {
                                FileInfo fi = new FileInfo(_emmDatabasePath);
                                string path = fi.DirectoryName;
                                string fname = fi.Name;
                                string ext = fi.Extension;

                                // Strips the extension from the database file name. For
                                // C:\db\movies.mdb, fname becomes "movies" and the cover folder
                                // becomes C:\db\movies_cover.
                                fname = fname.Remove(fname.Length - ext.Length, ext.Length);

                                string coverDirectory = path + "\\" + fname + "_cover";

                                FileInfo emmCover = new FileInfo(coverDirectory + "\\" + coverFileName);

                                if (emmCover.Exists == true)
                                {
                                    // Existing files are overwritten; a cover missing from the
                                    // folder is skipped without error.
                                    emmCover.CopyTo(String.Format("{0}\\XMMMoviesExport\\{1}", _exportPath, coverFileName), true);
                                }
                            }

                            //AMC XML

                            
                                nodeMovie = xmlAMC.CreateElement("Movie");
                                
                                // Fields with an empty Input or Output are skipped. A
                                // single-column Input is skipped when the column is absent, while
                                // any Input containing ';' goes on to the default branch
                                // unchecked.
                                foreach (XmlNode fieldNode in mapping.SelectNodes("Mapping/Fields/Field"))
                                {
                                    string input = fieldNode.SelectSingleNode("Input").InnerText;
                                    string output = fieldNode.SelectSingleNode("Output").InnerText;

                                    if (input != String.Empty && output != String.Empty)
                                    {
                                        if (input.Contains(";") || dr.Table.Columns.Contains(input))
                                        {
                                            string text = String.Empty;
                                            switch(input)
                                            {
                                                case "Rating":
                                                    double rating = 0;
                                                    // TryParse uses the current culture and leaves 0
                                                    // when parsing fails; XmlConvert then writes the
                                                    // value culture-invariant, e.g. "7.5".
                                                    double.TryParse(dr[input].ToString(), out rating);
                                                    text = XmlConvert.ToString(rating);
                                                    break;
                                                case "Actors":
                                                    StringBuilder actorNames = new StringBuilder(150);
                                                    // Entries are split on '§', then each on '|'.
                                                    // "A|B§C|D" gives "A (B)|C (D)|". A non-empty entry
                                                    // without '|' makes actorSplit[1] throw.
                                                    string[] fullActorNames = dr[input].ToString().Split('§');
                                                    for (int i = 0; i<fullActorNames.Length; i++)
                                                    {
                                                        string actorEntry = fullActorNames[i];
                                                        if (actorEntry != String.Empty)
                                                        {
                                                            string[] actorSplit;
                                                            actorSplit = actorEntry.Split('|');
                                                            actorNames.Append(actorSplit[0]);
                                                            actorNames.Append(" (" + actorSplit[1] + ")|");
                                                        }
                                                    }
                                                    text = actorNames.ToString();
                                                    break;
                                                default:
                                                    if (input.Contains(";"))
                                                    {
                                                        StringBuilder sb = new StringBuilder(150);
                                                        // Concatenates columns in order and stops at the
                                                        // first empty one. For "A;B;C" with values "x", ""
                                                        // and "z", the result is "x", because setting i to
                                                        // the length ends the loop.
                                                        string[] columnNames = input.Split(';');
                                                        for (int i = 0; i < columnNames.Length; i++)
                                                        {
                                                            string s = dr[columnNames[i]].ToString();
                                                            if (s != String.Empty)
                                                            {
                                                                sb.Append(s + ";"); //Multiple concat separated by ;
                                                            }
                                                            else
                                                            {
                                                                i = columnNames.Length;
                                                            }
                                                        }
                                                        if (sb.Length > 0)
                                                        {
                                                            // Runs only when something was appended, so an empty
                                                            // first column yields an empty attribute rather than
                                                            // an error.
                                                            sb.Remove(sb.Length - 1, 1); //Deletes the last semi-colon
                                                        }
                                                        text = sb.ToString();
                                                    }
                                                    else
                                                    {
                                                        text = dr[input].ToString();
                                                    }
                                                    break;
                                            }

                                            // CreateAttribute throws if the Output text is not a
                                            // valid XML name.
                                            XmlAttribute attribute = xmlAMC.CreateAttribute(output);
                                            attribute.InnerText = text;
                                            nodeMovie.Attributes.Append(attribute);
                                        }
                                    }
                                }
                                // Sent once per movie row, including rows whose mapped fields
                                // produced no attributes, so the bar count matches the row count
                                // from PrepareExportMovies.
                                bgwMovies.ReportProgress(1);
                                
                                nodeAMCCatalogContents.AppendChild(nodeMovie);
                        }

                        nodeAMCCatalog.AppendChild(nodeAMCCatalogContents);
                        nodeAMC.AppendChild(nodeAMCCatalog);
                        xmlAMC.AppendChild(nodeAMC);
                        // The document is saved only after every row is processed, so a failure
                        // partway through leaves no XML file, though some covers may already be
                        // copied.
                        xmlAMC.Save(String.Format("{0}\\XMMMoviesExport\\XMMMoviesExport.xml", _exportPath));
                    }
                    //If XMM compliant XML is selected
                    else
                    {
                        // XMM format skips Mapping.xml; only covers are copied row by row, and the
                        // whole DataSet is written as its own XML after the loop.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            string coverFileName = dr["Cover"].ToString();
                            if (coverFileName != String.Empty)
                            {
                                FileInfo fi = new FileInfo(_emmDatabasePath);
                                string path = fi.DirectoryName;
                                string fname = fi.Name;
                                string ext = fi.Extension;

                                fname = fname.Remove(fname.Length - ext.Length, ext.Length);

                                string coverDirectory = path + "\\" + fname + "_cover";

                                FileInfo emmCover = new FileInfo(coverDirectory + "\\" + coverFileName);

                                if (emmCover.Exists == true)
                                {
                                    emmCover.CopyTo(String.Format("{0}\\XMMMoviesExport\\{1}", _exportPath, coverFileName), true);
                                }
                            }

                            bgwMovies.ReportProgress(1);
                        }

                        // Same file name as the AMC output, so switching formats overwrites the
                        // previous export.
                        ds.WriteXml(String.Format("{0}\\XMMMoviesExport\\XMMMoviesExport.xml", _exportPath));
                    }      
                }
            }
        }

        /// <summary>
        /// Ignores the reported value; each call advances the bar by its Step of 1.
        /// </summary>
        private void bgwMovies_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
            prbExportMovies.PerformStep();

        }

        private void bgwMovies_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            // This also runs when the movie export was unchecked or found nothing, and when the
            // worker threw, whose error is shown instead.
            lblExportMoviesStatus.Text = e.Error == null ? "Done ..." : "Error: " + e.Error.Message;
        }

        #endregion

        #region Background series worker threads
        /// <summary>
        /// Merges EMM episodes into the TV series DataSets in memory, adding only missing rows,
        /// then writes all five tables back in one SaveTvSeries call at the end. An exception
        /// before that call leaves the SQLite file untouched.
        /// </summary>
        private void bgwSeries_DoWork(object sender, DoWorkEventArgs e)
        {
            if (chbExportSeries.Checked)
            {

                DataSet emmSeriesDataSet = RetrieveSeries();

                if (emmSeriesDataSet != null)
                {
                    //Get the Series data in ADO

                    DataSet localSeriesDataSet;
                    DataSet onlineSeriesDataSet;
                    DataSet localSeasonDataSet;
                    DataSet localEpisodeDataSet;
                    DataSet onlineEpisodeDataSet;

                    // The out DataSets are created inside RetrieveTvSeries; the adapters it stores
                    // are needed by SaveTvSeries below.
                    RetrieveTvSeries(out localSeriesDataSet, out onlineSeriesDataSet,
                        out localSeasonDataSet, out localEpisodeDataSet, out onlineEpisodeDataSet);

                    foreach (DataRow dr in emmSeriesDataSet.Tables[0].Rows)
                    {
                        string serieName = dr["TVSeriesMain.Title"].ToString();
                        int.Parse(dr["TVSeriesMain.SerieID"].ToString());
                        // int.Parse throws on an empty or non-numeric Season or EpisodeID, which
                        // ends the whole series export.
                        int seasonNo = int.Parse(dr["Season"].ToString());
                        int episodeNo = int.Parse(dr["EpisodeID"].ToString());
                        string episodeName = dr["Episodes.Title"].ToString();
                        string episodeFileName = dr["MovieFile1"].ToString();

                        //Series record exists

                       DataRow[] query = localSeriesDataSet.Tables[0].Select(String.Format("Parsed_Name = '{0}'", serieName.Replace("'", "''")));
                        // id ends up as either the existing series Id or a new negative-going one
                        // from GetNextFreeId, and is used to build the season and episode keys
                        // below.
                        DataRow sDr;
                        int id;
                        if (query.Length > 0)
                        {
                            sDr = query[0];
                            id = int.Parse(sDr["Id"].ToString());
                        }
                        else
                        {
                            // MPTvSeries uses rowId for automatic ID... insert in the local series table
                            id = GetNextFreeId(localSeriesDataSet);
                            sDr = localSeriesDataSet.Tables[0].NewRow();

                            // The same id is used for the local and the online series rows, so the
                            // two tables stay linked by Id.
                            sDr["ID"] = id;
                            sDr["Parsed_Name"] = serieName;
                            sDr["ScanIgnore"] = 0;
                            sDr["DuplicateLocalName"] = 0;
                            sDr["Hidden"] = 0;

                            DataRow onSDr = onlineSeriesDataSet.Tables[0].NewRow();
                            onSDr["ID"] = id;
                            onSDr["Pretty_Name"] = serieName;
                            onSDr["SortName"] = serieName;
                            onSDr["OnlineDataImported"] = 0;
                            onSDr["BannersDownloaded"] = 0;
                            onSDr["HasLocalFiles"] = 1;
                            onSDr["HasLocalFiles_Temp"] = 1;
                            onSDr["GetEpisodesTimeStamp"] = 0;
                            onSDr["UpdateBannersTimeStamp"] = 0;
                            onSDr["WatchedFileTimeStamp"] = 0;
                            onSDr["UnwatchedItems"] = 0;

                            // At the top, so that GetNextFreeId finds the smallest id in row 0.
                            localSeriesDataSet.Tables[0].Rows.InsertAt(sDr, 0);
                            // The online row only needs to be added; GetNextFreeId reads the local
                            // table alone.
                            onlineSeriesDataSet.Tables[0].Rows.Add(onSDr);
                        }

                        //Seasons
                        DataRow[] sQuery = localSeasonDataSet.Tables[0].Select(string.Format("ID = '{0}'",(id+"_s"+seasonNo)));
                        // Season keys have the form id + "_s" + season; series 7, season 2 gives
                        // "7_s2". An existing season is reused unchanged.
                        DataRow seDr;
                        string compIDse;
                        if (sQuery.Length > 0)
                        {
                            seDr = sQuery[0];
                            compIDse = seDr["Id"].ToString();
                        }
                        else
                        {

                            compIDse = id + "_s" + seasonNo;
                            seDr = localSeasonDataSet.Tables[0].NewRow();
                            seDr["ID"] = compIDse;
                            seDr["SeriesID"] = id;
                            seDr["SeasonIndex"] = seasonNo;
                            seDr["HasLocalFiles"] = 1;
                            seDr["HasLocalFilesTemp"] = 1;
                            seDr["HasOnlineEpisodes"] = 1;
                            seDr["HasOnlineEpisodesTemp"] = 1;
                            seDr["Hidden"] = 0;
                            seDr["UnwatchedItems"] = 1;


                            // Added during this run, so a later episode of the same season finds
                            // the row through Select and does not add it again.
                            localSeasonDataSet.Tables[0].Rows.Add(seDr);
                        }

                        //Episodes
                        DataRow[] eQuery = localEpisodeDataSet.Tables[0].Select(String.Format("CompositeId = '{0}'", (id + "_" + seasonNo+"x"+episodeNo)));
                        // Episode keys have the form id + "_" + season + "x" + episode; series 7,
                        // season 2, episode 5 gives "7_2x5". Existing episodes are left as they
                        // are, and no online row is added for them.
                        DataRow lDr;
                        string compIDep;
                        if (eQuery.Length > 0)
                        {
                            lDr = eQuery[0];
                            compIDep = lDr["CompositeId"].ToString();
                        }
                        else
                        {

                            compIDep = id + "_" + seasonNo+"x"+episodeNo;
                            lDr = localEpisodeDataSet.Tables[0].NewRow();
                            lDr["CompositeId"] = compIDep;
                            lDr["SeriesID"] = id;
                            lDr["SeasonIndex"] = seasonNo;
                            lDr["EpisodeIndex"] = episodeNo;
                            lDr["EpisodeFileName"] = episodeFileName;
                            lDr["LocalEpisodeName"] = episodeName;
                            // The text after the last '.' becomes ext: "Show.S01E02.avi" gives
                            // "avi". A name with no dot keeps the whole name.
                            string[] fileNameParts = episodeFileName.Split('.');
                            lDr["ext"] = fileNameParts[fileNameParts.Length - 1];
                            lDr["LocalImportProcessed"] = 1;
                            lDr["AvailableSubtitles"] = 0;

                           
                            DataRow onLDr;
                            onLDr = onlineEpisodeDataSet.Tables[0].NewRow();
                            onLDr["CompositeId"] = compIDep;
                            onLDr["SeriesID"] = id;
                            onLDr["SeasonIndex"] = seasonNo;
                            onLDr["EpisodeIndex"] = episodeNo;
                            onLDr["EpisodeID"] = 0;
                            onLDr["Watched"] = 0;
                            onLDr["OnlineDataImported"] = 0;
                            onLDr["Hidden"] = 0;
                            onLDr["DownloadPending"] = 0;


                            // Both episode rows are added only on the new-episode branch, so every
                            // added local episode has a matching online episode.
                            localEpisodeDataSet.Tables[0].Rows.Add(lDr);
                            onlineEpisodeDataSet.Tables[0].Rows.Add(onLDr);
                        }

                        //Update progress bar
                        bgwSeries.ReportProgress(1); 
                    }
                    // Called even when every episode already existed. local_episodes is still
                    // recreated and rewritten from the DataSet.
                    SaveTvSeries(localSeriesDataSet, onlineSeriesDataSet,
                        localSeasonDataSet, localEpisodeDataSet, onlineEpisodeDataSet);
                }
            }
        }

        private void bgwSeries_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            prbExportSeries.PerformStep();

        }

        /// <summary>
        /// e.Error holds any exception thrown in bgwSeries_DoWork, such as a failed int.Parse or
        /// SQLite error, and its message replaces "Done ...".
        /// </summary>
        private void bgwSeries_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblExportSeriesStatus.Text = e.Error == null ? "Done ..." : "Error: " + e.Error.Message;
        }
        #endregion

        private void Main_Load(object sender, EventArgs e)
        {
            // Movies are checked by default, so Export does something without further input once
            // the paths are filled.
            chbExportMovies.Checked = true;
            chbExportSeries.Checked = false;
            // Series export is off at load; the user checks it in the Series group.
            txtMpTvSeriesDatabasePath.Text = @"C:\ProgramData\Team MediaPortal\MediaPortal\database\TVSeriesDatabase4.db3";
        }
    }
}
