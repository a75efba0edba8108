/*
 * Describes one file with its name, two paths, counted and total counts and three status flags.
 * Every setter returns early on an equal value and otherwise raises PropertyChanged for that
 * property. JsonIgnore keeps IsNew out of Newtonsoft.Json serialization, while the other public
 * properties take part.
 */
using System;
using Talteto.Models.MIT;
using MvvmHelpers;
using Newtonsoft.Json;

namespace ElroVo.ViewModels.MIT
{
    public class FileViewModel : ObservableObject, IFilePathProvider
    {

        string name;

        string path;

        string originPath;

        int countedCount;

        int totalCount;

        bool isNew;

        bool inProgress;

        bool isCompleted;

        public string Name
        {
            get { return name; }
            set
            { 
                // Ordinal comparison is case-sensitive, so changing "Report.csv" to "report.csv"
                // counts as a change and raises PropertyChanged.
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                name = value;
                OnPropertyChanged();
            }
        }

        public string Path
        {
            get { return path; }
            set
            {
                if (string.Equals(path, value, StringComparison.Ordinal))
                    return;

                path = value;
                OnPropertyChanged();
            }
        }

        public string OriginPath
        {
            get { return originPath; }
            set
            {
                if (string.Equals(originPath, value, StringComparison.Ordinal))
                    return;

                originPath = value;
                OnPropertyChanged();
            }
        }

        public int CountedCount
        {
            get
            { return countedCount; }
            set
            {
                // Any int is stored as given; the setter applies no range and does not compare the
                // value with TotalCount.
                if (countedCount == value)
                    return;

                countedCount = value;
                OnPropertyChanged();
            }
        }

        public int TotalCount
        {
            get { return totalCount; }
            set
            {
                if (totalCount == value)
                    return;

                totalCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// With JsonIgnore, a deserialized instance keeps the default false for IsNew, and
        /// serialized output does not include it.
        /// </summary>
        [JsonIgnore]
        public bool IsNew
        {
            get { return isNew; }
            set
            {
                if (isNew == value)
                    return;

                isNew = value;
                OnPropertyChanged();
            }
        }

        public bool InProgress
        {
            get { return inProgress; }
            set
            {
                // InProgress and IsCompleted are set independently; neither setter changes the
                // other flag.
                if (inProgress == value)
                    return;

                inProgress = value;
                OnPropertyChanged();
            }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            set
            {
                if (isCompleted == value)
                    return;

                isCompleted = value;
                OnPropertyChanged();
            }
        }

    }
}
