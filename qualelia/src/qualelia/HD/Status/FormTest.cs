/*
 * Test form for writing events. A CtrlServer limited to event stores picks the target, and the
 * start button configures and creates a writer through the writer manager, then enables a
 * one-second timer. Each tick writes one synthetic batch built from the active config's signals.
 * Stop and disposal both turn the timer off and dispose the writer, and disposal then also
 * disposes the manager. The note button opens a modal note-config dialog on the server control's
 * reader.
 */
using qualelia.HD;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
    public partial class FormTest : Form
    {
        IHdReader reader;
        IHdWriterManager writerManager;

        /// <summary>
        /// Null whenever nothing is being written; Timer_Tick checks it before writing.
        /// </summary>
        IHdWriter activeWriter;

        /// <summary>
        /// Set by OnStartWrite and read by GetData on every tick.
        /// </summary>
        SlimEventWriterConfig activeConfig;

        public FormTest()
        {
            InitializeComponent();

            this.writerManager = HdDataHandler.GetWriterManager();

            this.reader = ctrlServer.Reader;

            // Restricts the server control's store list to event stores.
            ctrlServer.StoreTypes = new List<HdStoreType>() { HdStoreType.Event };
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Stops writing first so the writer is disposed before the manager that created
                // it; a repeated call finds the timer off and the writer null and does nothing.
                btStop_Click(null, null);
                if(writerManager != null)
                {
                    writerManager.Dispose();
                    writerManager = null;
                }
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            var ids = new List<Tuple<string, string>>();
            ids.Add(Tuple.Create("Num1", "10"));
            ids.Add(Tuple.Create("Num2", "20"));
            ids.Add(Tuple.Create("Num3", "30"));

            var colFilters = new List<Tuple<string, string>>();
            colFilters.Add(Tuple.Create("Text1", "T10"));
            colFilters.Add(Tuple.Create("Text2", "T20"));
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
        }

        private string[] ConvertIdsToColNames(IEnumerable<Tuple<string, string>> ids)
        {
            // The input is copied into a list so its count can size the array; only the first item
            // of each pair is kept, e.g. (Num1, 10) gives Num1.
            var input = new List<Tuple<string, string>>(ids);

            string[] colNames = new string[input.Count];

            for (int i = 0; i < input.Count; i++)
            {
                colNames[i] = input[i].Item1;
            }

            return colNames;
        }

        private string[] ConvertColFiltersToColNames(IEnumerable<Tuple<string, string, string>> colFilters)
        {
            // Same as ConvertIdsToColNames but for triples; only Item1 of each is kept.
            var input = new List<Tuple<string, string, string>>(colFilters);

            string[] colNames = new string[input.Count];

            for (int i = 0; i < input.Count; i++)
            {
                colNames[i] = input[i].Item1;
            }

            return colNames;
        }

        SlimEventWriterConfig CreateConfig()
        {
            // The store id is built from the server control's two file names and its application
            // key.
            var storeId = new HdStoreId(this.ctrlServer.FileName, this.ctrlServer.FileName2, this.ctrlServer.ApplicationKey);

            return null;
        }

        private void ValidationMethod(HdValidationMessage[] msgs)
        {

        }

        /// <summary>
        /// StartConfig and EndConfig bracket the call, and the finally block runs EndConfig even on
        /// failure. The method succeeds only when the summary's Result is Ok; an exception yields
        /// false, and summary may still be null.
        /// </summary>
        private bool TryConfig(SlimEventWriterConfig config, out IHdWriterSummary summary)
        {
            this.writerManager.StartConfig();
            summary = null;

            try
            {
                summary = this.writerManager.SetConfig(config, summary, ValidationMethod);
                return summary.Result == WriterConfigResult.Ok;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                this.writerManager.EndConfig();
            }
        }

        private bool TryCreate(IHdWriterSummary sum)
        {
            // Uses the same bracketing with StartCreate and EndCreate; activeWriter is assigned
            // only when CreateWriter returns, so a failure leaves the previous value in place.
            this.writerManager.StartCreate();
            try
            {
                this.activeWriter = this.writerManager.CreateWriter(sum, true, ValidationMethod);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                this.writerManager.EndCreate();
            }
        }

        /// <summary>
        /// Builds one item per configured signal, using the signal's position as its event index.
        /// Floats run 0..n-1 and texts T0..Tn-1; e.g. FloatFieldLength 3 and TextFieldLength 2 give
        /// {0,1,2} and {T0,T1}. Each item is stamped with the current time and a 50 ms duration,
        /// which is 500,000 ticks.
        /// </summary>
        EventWriterData GetData()
        {
            var data = new List<EventWriterItem>();

            for (int eventIndex = 0; eventIndex < this.activeConfig.Signals.Length; eventIndex++)
            {
                var sigConfig = this.activeConfig.Signals[eventIndex];

                var floats = new float[sigConfig.FloatFieldLength];
                for (int i = 0; i < sigConfig.FloatFieldLength; i++)
                {
                    floats[i] = i;
                }

                var texts = new string[sigConfig.TextFieldLength];
                for (int i = 0; i < sigConfig.TextFieldLength; i++)
                {
                    texts[i] = "T" + i.ToString();
                }

                var item = new EventWriterItem(eventIndex, DateTime.UtcNow.Ticks, 50 * TimeSpan.TicksPerMillisecond, true, false, floats, texts, null);
                data.Add(item);
            }

            return new EventWriterData(data);
        }

        private void OnStartWrite(object sender, EventArgs e)
        {
            // Each step returns early on failure and leaves the timer off, so writing starts only
            // when both configuration and creation succeed.
            this.activeConfig = CreateConfig();
            IHdWriterSummary sum;
            if (!TryConfig(this.activeConfig, out sum))
            {
                return;
            }

            if (!TryCreate(sum))
            {
                return;
            }

            this.Timer.Enabled = true;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (this.activeWriter == null)
            {
                return;
            }

            // Each one-second tick writes one freshly built batch, with timestamps taken at that
            // moment.
            this.activeWriter.Write(GetData());
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            // The timer is switched off first so no later tick can reach the writer being
            // disposed.
            this.Timer.Enabled = false;
            if (this.activeWriter != null)
            {
                this.activeWriter.Dispose();
                this.activeWriter = null;
            }
        }

        private void btnNote_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal dialog after it closes; the reader is taken from
            // the server control at click time.
            using (Form form = new FormTestNoteConfig(this.ctrlServer.Reader))
            {
                form.ShowDialog();
            }
        }
    }
}
