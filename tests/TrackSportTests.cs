/*
 * These xUnit tests drive the shell, repository, edit and statistics view models against real
 * files. Each test instance makes a new temporary folder with a Documents subfolder and points
 * HOME at it, so the repository's default SportTracks.xml lands there, as the first test checks.
 * Dispose restores HOME and deletes the folder. A new ShellViewModel with no default file seeds
 * three sample tracks, and several tests use them as their starting list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core.TrackSport.Factories;
using Core.TrackSport.Model;
using Core.TrackSport.Repository;
using Core.TrackSport.ViewModels;
using TrackSport.Properties;
using Xunit;

namespace TrackSport.Tests
{
    // One class, so that the tests, which point HOME at a fresh folder, never run in parallel.
    public class TrackSportTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor changes HOME, so the old value, null
        /// included, is kept for Dispose.
        /// </summary>
        private readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own new folder.
        /// </summary>
        private readonly string home = Directory.CreateTempSubdirectory("tracksport").FullName;
        private readonly string documents;

        public TrackSportTests()
        {
            documents = Directory.CreateDirectory(Path.Combine(home, "Documents")).FullName;
            // Set before any TrackRepository is built, because the repository reads the documents
            // path in its field initializer.
            Environment.SetEnvironmentVariable("HOME", home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            // The recursive delete also removes files the tests wrote, such as open.xml and
            // saved.xml.
            Directory.Delete(home, true);
        }

        /// <summary>
        /// The number sets the name and the January day, so number must stay from 0 to 30 or
        /// DateTime throws. Calories 500 and height 50 are fixed, which keeps the statistics sums
        /// easy to predict.
        /// </summary>
        private static Track NewTrack(int number, double duration, double distance)
        {
            return TrackFactory.CreateTrack(number, "Tur " + number, "Løb", new DateTime(2020, 1, number + 1), duration, distance,
                500, 50, "", "", "", "", "", 0);
        }

        private static string Fields(Track track)
        {
            // Joins every public property value, including the computed speed and pace, so two
            // tracks can be compared field by field as one string.
            return string.Join("|", typeof(Track).GetProperties().Select(p => p.GetValue(track)));
        }

        [Fact]
        public void StartSeedsSampleTracksOnAFirstRunAndKeepsTheUsersTracksAfter()
        {
            var dbName = Path.Combine(documents, "SportTracks.xml");

            var shell = new ShellViewModel();

            Assert.True(File.Exists(dbName));
            Assert.Equal(3, shell.ActivityListViewModel.Tracks.Count);
            Assert.Equal("TrackSport: db:" + dbName, shell.Title);

            // Replaces the default file with one track. A second shell then loads one track, so
            // seeding happens only when the file is missing.
            Assert.True(new TrackRepository().StoreTracks(new ObservableCollection<Track> { NewTrack(0, 30, 5) }));
            Assert.Single(new ShellViewModel().ActivityListViewModel.Tracks);
        }

        [Fact]
        public async Task OpenListsTheFilesTracksAndShowsThemInStatusBarAndTitle()
        {
            var fileName = Path.Combine(home, "open.xml");
            // The file is written before the shell exists. The shell is then told to open it.
            new TrackRepository().StoreTracks(fileName, new ObservableCollection<Track> { NewTrack(0, 30, 5), NewTrack(1, 50, 10) });
            var shell = new ShellViewModel();

            await shell.ActivityListViewModel.LoadTracksAsync(fileName);

            Assert.Equal(new[] { "Tur 0", "Tur 1" }, shell.ActivityListViewModel.Tracks.Select(t => t.Name));
            Assert.Equal(2, shell.StatusbarViewModel.RecordCount);
            Assert.Equal(Resources.StatusBarMessageLoadTracks, shell.StatusbarViewModel.StatusbarMessage);
            Assert.Equal("TrackSport: db:" + fileName, shell.Title);
        }

        [Fact]
        public async Task SaveAsWritesAFileThatLoadsBackWithTheSameTracks()
        {
            var shell = new ShellViewModel();
            var fileName = Path.Combine(home, "saved.xml");

            // Writes the shell's current list, which is the three seeded samples.
            await shell.ActivityListViewModel.SaveTracksAsAsync(fileName);

            var loaded = new TrackRepository().LoadTracks(fileName);
            // Comparing through Fields shows that every stored value, and the figures derived from
            // them, survive the round trip.
            Assert.Equal(shell.ActivityListViewModel.Tracks.Select(Fields), loaded.Select(Fields));
            Assert.Equal(Resources.StatusBarMessageSaveTracksAs + fileName, shell.StatusbarViewModel.StatusbarMessage);
            Assert.Equal("TrackSport: db:" + fileName, shell.Title);
        }

        [Fact]
        public void SaveTrackAddsANumberedTrackInCreateModeAndWritesTheFieldsBackInEditMode()
        {
            var tracks = new ShellViewModel().ActivityListViewModel.Tracks;
            var create = new TrackEditViewModel(tracks);
            // In create mode SaveTrack adds a new Track. Number 3 comes after the samples numbered
            // 0 to 2.
            create.SetCreateTrackMode(true);
            create.TrackName = "Ny tur";
            create.SelectedActivity = "Løb";
            create.Distance = 10;
            // 50.3 is 50 min 30 s, or 3030 s.
            create.Duration = 50.3;

            create.SaveTrack();

            var track = tracks.Last();
            Assert.Equal((4, 3, "Ny tur", "Løb", 10.0), (tracks.Count, track.Number, track.Name, track.Activity, track.Distance));

            var raised = new List<string>();
            // Attached before the edit, to show that SaveTrack writes into this same Track object
            // and does not replace it.
            track.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            var edit = new TrackEditViewModel(tracks);
            edit.SetCreateTrackMode(false);
            edit.SetSelectedTrack(track);
            edit.Distance = 12;
            edit.Note = "Blæst";
            edit.GpsTrackFile = "tur.gpx";

            edit.SaveTrack();

            // Name stays "Ny tur" because SetSelectedTrack loaded it and it was not changed.
            Assert.Equal((4, 12.0, "Blæst", "tur.gpx", "Ny tur"), (tracks.Count, track.Distance, track.Note, track.GpsTrackFile, track.Name));
            Assert.Contains("AvgSpeed", raised);
        }

        [Fact]
        public void EditDialogFiguresComeFromDistanceAndMinutesDotSeconds()
        {
            var model = new TrackEditViewModel(new ObservableCollection<Track>());
            model.Distance = 21.33;
            model.Duration = 89.21;

            // 89.21 is 5361 s; 3600 * 21.33 / 5361 ≈ 14.323, which rounds to 14.32; 5361 / 21.33 ≈
            // 251 s, which is 04:11.
            Assert.Equal(14.32, model.AvgSpeed);
            Assert.Equal("04:11", model.AvgSpeedMinPrKm);
            var track = NewTrack(0, 89.21, 21.33);
            Assert.Equal((model.AvgSpeed, model.AvgSpeedMinPrKm), (track.AvgSpeed, track.AvgSpeedMinPrKm));

            // Distance and duration are set, but saving stays disabled until an activity is
            // chosen.
            Assert.False(model.CanSaveTrack);
            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            model.SelectedActivity = "Løb";
            Assert.True(model.CanSaveTrack);
            Assert.Contains("CanSaveTrack", raised);
        }

        [Fact]
        public void StatisticsCountTotalAndAverageTheShownTracks()
        {
            var model = new StatisticViewModel(new ObservableCollection<Track> { NewTrack(0, 30, 5), NewTrack(1, 50, 10) });

            // Distances 5 and 10 give a total of 15 and a mean of 7.5. Durations 30 and 50 minutes
            // give a mean of 40. Calories are 500 each.
            Assert.Equal((2, 15.0, 7.5, 40.0), (model.NumberOfTracks, model.TotalDistance, model.Distance, model.Duration));
            Assert.Equal((1000.0, 500.0), (model.TotalCalories, model.Calories));
            // The two tracks run at 10 and 12 km/h.
            Assert.Equal(11, model.AvgSpeed);
            // 80 min (4800 s) over 15 km is 320 s per km, shown as 05:20.
            Assert.Equal("05:20", model.AvgSpeedMinPrKm);
        }

        [Fact]
        public void StoreTracksGivesFalseWhereItCantWriteAndKeepsTheCurrentFile()
        {
            var folder = Directory.CreateDirectory(Path.Combine(home, "data")).FullName;
            var repository = new TrackRepository();
            var tracks = new ObservableCollection<Track> { NewTrack(0, 30, 5) };
            // This first successful named save makes current.xml the current file.
            Assert.True(repository.StoreTracks(Path.Combine(folder, "current.xml"), tracks));

            // The missing folder makes File.Create fail, so this returns false and the current
            // file stays current.xml.
            Assert.False(repository.StoreTracks(Path.Combine(home, "missing", "tracks.xml"), tracks));
            tracks.Add(NewTrack(1, 50, 10));
            // The store without a name goes to current.xml, as the reload of two tracks shows.
            Assert.True(repository.StoreTracks(tracks));
            Assert.Equal(2, repository.LoadTracks(Path.Combine(folder, "current.xml")).Count);

            Directory.Delete(folder, true);
            // With its folder deleted, the current file cannot be written, and StoreTracks returns
            // false instead of throwing.
            Assert.False(repository.StoreTracks(tracks));
        }
    }
}
