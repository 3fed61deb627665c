/*
 * Reads and writes the whole track list as one XML document through one shared serializer, and
 * keeps one current file name. Loading from a named file, or saving to one successfully, makes
 * that the current file. A successful save to a named file also records it in the registry. A
 * failed save returns false and leaves the current file as it was.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;
using Core.TrackSport.Factories;
using Core.TrackSport.Model;
using Util;

namespace Core.TrackSport.Repository
{
    /// <summary>
    /// The tracks in an XML file: at first Documents\SportTracks.xml, else the file last loaded or saved.
    /// </summary>
    public class TrackRepository
    {
        /// <summary>
        /// Shared by every repository. XmlSerializer stores only public read-write properties, so
        /// AvgSpeed and AvgSpeedMinPrKm, which have no setter, are not written.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<Track>));

        private string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SportTracks.xml");

        public ObservableCollection<Track> LoadTracks()
        {
            using (var stream = File.OpenRead(fileName))
            {
                // A missing file or bad XML is not caught here and reaches the caller as an
                // exception.
                return (ObservableCollection<Track>)serializer.Deserialize(stream);
            }
        }

        public ObservableCollection<Track> LoadTracks(string fileName)
        {
            // The current file is switched before reading, so it changes even when the read then
            // throws.
            this.fileName = fileName;
            return LoadTracks();
        }

        public bool StoreTracks(ObservableCollection<Track> tracks)
        {
            return WriteTracks(fileName, tracks);
        }

        public bool StoreTracks(string fileName, ObservableCollection<Track> tracks)
        {
            // Writes first and takes the new name only on success, so a failed Save As keeps the
            // old current file.
            if (!WriteTracks(fileName, tracks))
            {
                return false;
            }

            this.fileName = fileName;
            Registry.WriteKeyValueToRegistry("TrackSport", "LastSavedDb", fileName);
            return true;
        }

        private static bool WriteTracks(string fileName, ObservableCollection<Track> tracks)
        {
            try
            {
                // File.Create overwrites an existing file. A missing folder
                // (DirectoryNotFoundException, an IOException) or denied access turns into false.
                // Serializer errors are not caught.
                using (var stream = File.Create(fileName))
                {
                    serializer.Serialize(stream, tracks);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a few sample tracks to Documents\SportTracks.xml when that file does not exist yet.
        /// </summary>
        public void MakeDummyTracks()
        {
            // Checks only the current file, which on a new repository is the default one. Any
            // existing file, even an empty one, is left alone.
            if (File.Exists(fileName))
            {
                return;
            }

            var tracks = new ObservableCollection<Track>
            {
                TrackFactory.CreateTrack(0, "Halvmaraton", "Løb - konkurrence", new DateTime(2015, 9, 6, 18, 4, 0), 89.21, 21.1,
                    1668, 173, "Personlig rekord", "", "", "", "", 104),
                TrackFactory.CreateTrack(1, "Morgentur", "Løb", new DateTime(2015, 9, 9, 7, 0, 0), 30.15, 5.5,
                    420, 40, "", "", "", "", "", 0),
                TrackFactory.CreateTrack(2, "Rundt om søen", "Cykling", new DateTime(2015, 9, 12, 10, 30, 0), 65.4, 32.8,
                    950, 210, "", "", "", "", "", 0)
            };
            // Uses the overload without a name, so nothing goes to the registry and a failed write
            // is ignored.
            StoreTracks(tracks);
        }
    }
}
