/*
 * Dapper.Contrib row for table Playable, built from PlayableJSONData, that also carries send
 * state. Only SENDING and SendProgress raise PropertyChanged, so bindings see changes to those two
 * alone; the upper-case data properties are plain auto-properties. Clone gives a shallow copy for
 * working on a separate instance.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Playable")]
    public class Playable : INotifyPropertyChanged, ICloneable
    {
        [ExplicitKey]
        public string ID { get; set; }
        public string TITLE { get; set; }
        public string FILE_NAME { get; set; }
        public string FILE_EXTENSION { get; set; }
        public string DESCRIPTION { get; set; }
        public string ITEM_NUM { get; set; }
        public string LAUNCH_URL { get; set; }
        public string URL { get; set; }
        public string KEYWORDS { get; set; }
        public string COURSE { get; set; }
        public int VERSION { get; set; }
        public long SIZE { get; set; }
        public string THUMBNAIL_URL { get; set; }
        public string THUMBNAIL_TYPE { get; set; }
        public string TYPE { get; set; }
        public string TECH_TYPE { get; set; }
        public string EDU_TYPE { get; set; }
        public string COMMON_TYPE { get; set; }
        public bool DOWNLOADED { get; set; }
        /// <summary>
        /// Backing fields for SENDING and SendProgress. Write through the properties so that
        /// PropertyChanged fires.
        /// </summary>
        private bool sending;
        private SendProgressData sendProgress;
        public bool ANDROID_COMPATIBLE { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool SENDING
        {
            get { return sending; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged. With
            // no subscribers, the null-conditional call does nothing.
            set
            {
                this.sending = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SENDING"));
            }
        }
        public SendProgressData SendProgress
        {
            get { return sendProgress; }
            set
            {
                this.sendProgress = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SendProgress"));
            }
        }

        public Playable(PlayableJSONData playableJSON)
        {
            this.ID = playableJSON.id;
            this.TITLE = playableJSON.title;
            this.FILE_NAME = playableJSON.fileName;
            this.FILE_EXTENSION = playableJSON.fileExtension;
            this.DESCRIPTION = playableJSON.description;
            this.ITEM_NUM = playableJSON.itemNum;
            this.LAUNCH_URL = playableJSON.launchUrl;
            this.URL = playableJSON.url;
            this.KEYWORDS = playableJSON.keywords;
            this.COURSE = playableJSON.course;
            this.VERSION = playableJSON.version;
            this.THUMBNAIL_URL = playableJSON.thumbnailUrl;
            this.TYPE = playableJSON.type;
            this.TECH_TYPE = playableJSON.techType;
            this.EDU_TYPE = playableJSON.eduType;
            this.COMMON_TYPE = playableJSON.commonType;
            this.DOWNLOADED = playableJSON.downloaded;
            this.ANDROID_COMPATIBLE = playableJSON.androidCompatible;
            // The int from the JSON is widened to long; the other copies are one to one.
            this.SIZE = playableJSON.size;
            this.THUMBNAIL_TYPE = playableJSON.thumbnailType;
            // Goes through the setter. During construction no handler can be attached yet, so no
            // event is seen and sending stays false.
            this.SENDING = false;
        }
        public Playable() { }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares the same SendProgressData
        /// object and the PropertyChanged handlers attached at the time of cloning.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
