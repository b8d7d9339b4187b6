/*
 * Checks MainController against a RecordingView: saved history appears in the view and
 * ClearHistory deletes the "data" file; Export writes the shown list to an Excel sheet and reports
 * a bad path as one error; LoadLocationsList trims lines and reports a missing file. Each test
 * runs in a fresh working directory given by WorkingDirectoryTest.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Dispensaries.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dispensaries.Tests
{
    public class MainControllerTests : WorkingDirectoryTest
    {
        private static Dispensary Make(string name, string website)
        {
            return new Dispensary
            {
                Name = name, Phone = "555-0100", Email = name + "@example.org", City = "Denver",
                Website = website, Address = "1 Main St", Region = "Denver, Colorado"
            };
        }

        private MainController StartWithHistory(RecordingView view, params Dispensary[] history)
        {
            // History is written before the controller exists, and after Initialize and
            // SetViewMode(AllTime) the tests expect it to be in the view.
            DispensaryStorage.Save(new List<Dispensary>(history));
            var controller = new MainController();
            controller.Initialize(view);
            controller.SetViewMode(ViewMode.AllTime);
            return controller;
        }

        [Fact]
        public void HistoryIsLoadedFromDataAndCleared()
        {
            var view = new RecordingView();
            var controller = StartWithHistory(view, Make("Green Leaf", "green.example"));

            Assert.Equal("Green Leaf", Assert.Single(view.Dispensaries).Name);

            controller.ClearHistory();

            Assert.False(File.Exists("data"));
            Assert.Empty(view.Dispensaries);
        }

        [Fact]
        public void ExportWritesTheShownListAndReportsABadPath()
        {
            var view = new RecordingView();
            var controller = StartWithHistory(view, Make("Green Leaf", "green.example"), Make("Blue Sky", ""));

            controller.Export("out.xlsx");

            using (var workbook = new XLWorkbook("out.xlsx"))
            {
                var sheet = workbook.Worksheet("Data");
                Assert.Equal(new[] { "#", "Dispensary Name", "Phone", "Email Address", "City", "Website" },
                    new[] { 1, 2, 3, 4, 5, 6 }.Select(c => sheet.Cell(1, c).GetString()));
                Assert.Equal(new[] { "1", "Green Leaf", "555-0100", "Green Leaf@example.org", "Denver", "green.example" },
                    new[] { 1, 2, 3, 4, 5, 6 }.Select(c => sheet.Cell(2, c).GetString()));
                Assert.Equal("2", sheet.Cell(3, 1).GetString());
                // Row 2 has a website and gets the green fill, while row 3, whose website is
                // empty, gets the yellow one.
                Assert.Equal(XLColor.FromArgb(0xcc, 0xff, 0xcc), sheet.Cell(2, 6).Style.Fill.BackgroundColor);
                Assert.Equal(XLColor.FromArgb(0xff, 0xff, 0xd7), sheet.Cell(3, 6).Style.Fill.BackgroundColor);
            }
            Assert.Empty(view.Errors);

            // This path sits under the existing file "out.xlsx", so it cannot be created, the
            // export fails and exactly one error is expected.
            controller.Export(Path.Combine("out.xlsx", "under-a-file.xlsx"));

            Assert.Single(view.Errors);
        }

        [Fact]
        public void LoadLocationsTrimsLinesAndReportsAMissingFile()
        {
            File.WriteAllLines("places.txt", new[] { " Denver, ", "Fort Collins.;" });
            var view = new RecordingView();
            var controller = new MainController();
            controller.Initialize(view);

            controller.LoadLocationsList("places.txt");
            controller.LoadLocationsList("nowhere.txt");

            // " Denver, " and "Fort Collins.;" lose their spaces and trailing punctuation, while
            // the missing file leaves these locations in place and adds one error.
            Assert.Equal(new[] { "Denver", "Fort Collins" }, view.Locations);
            Assert.Single(view.Errors);
        }
    }
}
