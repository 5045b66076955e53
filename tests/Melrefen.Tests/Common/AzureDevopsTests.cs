using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Melrefen.Common.Integration.AzureDevops;
using Newtonsoft.Json.Linq;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class AzureDevopsTests
    {
        /// <summary>
        /// A minimal IWorkItemData: fields are path and value pairs as the test gives them, and
        /// every item is of type Task.
        /// </summary>
        class Henvendelse : IWorkItemData
        {
            public IEnumerable<KeyValuePair<string, string>> Fields { get; set; }
            public string Type { get { return "Task"; } }
        }

        /// <summary>
        /// Sends the work item and closes the message box it shows on this thread, as the user
        /// would; gives the returned id and the message box's caption.
        /// </summary>
        static int Send(WorkItemWorker worker, out string tittel)
        {
            // Set by the timer tick; it stays null if no form on this thread was open before
            // SendWorkItem returned.
            string funnet = null;
            // A Forms timer ticks only while this thread pumps messages, which the modal message
            // box does, so the tick can run while SendWorkItem is blocked in it.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Forms owned by other threads are skipped, and the return means at most
                        // one form is closed per tick.
                        if (form.InvokeRequired)
                            continue;
                        funnet = form.Text;
                        form.Close();
                        return;
                    }
                };
                timer.Start();
                // Blocks until the message box is closed; without the timer the test would hang
                // here.
                int id = worker.SendWorkItem();
                tittel = funnet;
                return id;
            }
        }

        /// <summary>
        /// Two cases: a titled item expected to get id 1 with the plain caption, and an empty title
        /// expected to give 0 with the error caption.
        /// </summary>
        [Theory]
        [InlineData("Skriveren virker ikke", 1, "Azure Devops")]
        [InlineData("", 0, "Feil ved sending av henvendelse til Azure Devops")]
        public void Work_item_opprettes_og_id_returneres(string tittel, int id, string meldingsboks)
        {
            // A per-test folder where the service writes one JSON file per created item, named by
            // its id.
            string mappe = Tjener.NyMappe();
            // The script gets the port Tjener picked and then the folder as its arguments.
            using (var tjeneste = new Tjener("/usr/bin/python3", port => Tjener.Rot("stubs/AzureDevOps/azure_devops_service.py") + " " + port + " " + mappe))
            {
                // Field keys are patch paths; the stored file holds them without the /fields/
                // prefix, under a fields object.
                var henvendelse = new Henvendelse
                {
                    Fields = new Dictionary<string, string> { { "/fields/System.Title", tittel }, { "/fields/System.Description", "Fra kunde 100" } }
                };
                var connection = new Connection("http://localhost:" + tjeneste.Port + "/melrefen", "pat") { Project = "Kundeservice" };

                Assert.Equal(id, Send(new WorkItemWorker(henvendelse, connection), out string vist));

                Assert.Equal(meldingsboks, vist);
                // Only a created item leaves a file, for example 1.json for id 1.
                if (id > 0)
                {
                    var lagret = JObject.Parse(File.ReadAllText(Path.Combine(mappe, id + ".json")));
                    Assert.Equal(tittel, (string)lagret["fields"]["System.Title"]);
                    Assert.Equal("Fra kunde 100", (string)lagret["fields"]["System.Description"]);
                    Assert.Equal("Kundeservice", (string)lagret["fields"]["System.TeamProject"]);
                }
            }
        }
    }
}
