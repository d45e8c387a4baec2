/*
 * Work plan record that keeps its data in private fields with capitalised names. Each field is
 * exposed through a lowercase public property that only reads or writes it. Nothing is checked or
 * converted along the way, so the properties behave like auto-properties. Until set, the fields
 * are null, false or 0.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class WorkPlan
    {
        /// <summary>
        /// Field and property names differ only in the case of the first letter: Id is the field
        /// and id is the property. An edit that makes an accessor name its own property instead of
        /// the field would make it call itself and overflow the stack.
        /// </summary>
        string Id;
        string Title;
        string Code;
        string Description;
        string Coursename;
        /// <summary>
        /// Classroom is a string here, whereas Page and Event keep Classroom as an int.
        /// </summary>
        string Classroom;
        string Thumbnail;
        bool Assesment;
        /// <summary>
        /// Type is a string here, whereas Page.Type is an int.
        /// </summary>
        string Type;
        int Sortorder;
        string TeacherUsername;
        string SchoolName;
        /// <summary>
        /// Each of these two list fields holds all its entries in a single string.
        /// </summary>
        string AssignedEventList;
        string AssignedClassroomList;
        string SessionId;

        /// <summary>
        /// Only these lowercase properties are public, so SQLite and other mappers that read public
        /// properties see id, title and so on, never the capitalised fields.
        /// </summary>
        public string id
        {
            get
            {
                return Id;
            }
            set
            {
                Id = value;
            }
        }

        public string title
        {
            get
            {
                return Title;
            }
            set
            {
                Title = value;
            }
        }

        public string code
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        public string description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        public string coursename
        {
            get
            {
                return Coursename;
            }
            set
            {
                Coursename = value;
            }
        }

        public string classroom
        {
            get
            {
                return Classroom;
            }
            set
            {
                Classroom = value;
            }
        }

        public string thumbnail
        {
            get
            {
                return Thumbnail;
            }
            set
            {
                Thumbnail = value;
            }
        }

        public bool assesment
        {
            get
            {
                return Assesment;
            }
            set
            {
                Assesment = value;
            }
        }

        public string type
        {
            get
            {
                return Type;
            }
            set
            {
                Type = value;
            }
        }

        public int sortorder
        {
            get
            {
                return Sortorder;
            }
            set
            {
                Sortorder = value;
            }
        }

        public string teacherUsername
        {
            get
            {
                return TeacherUsername;
            }
            set
            {
                TeacherUsername = value;
            }
        }

        public string assignedEventList
        {
            get
            {
                return AssignedEventList;
            }
            set
            {
                AssignedEventList = value;
            }
        }

        public string assignedClassroomList
        {
            get
            {
                return AssignedClassroomList;
            }
            set
            {
                AssignedClassroomList = value;
            }
        }

        public string schoolName
        {
            get
            {
                return SchoolName;
            }
            set
            {
                SchoolName = value;
            }
        }

        /// <summary>
        /// Written on fewer lines but works the same as the other properties.
        /// </summary>
        public string sessionId
        {
            get { return SessionId; }
            set { SessionId = value; }
        }
        
    }
}
