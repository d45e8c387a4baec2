/*
 * Holds a single boolean, NewContent, which stays false until set.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class NewContentFlag
    {
        public Boolean NewContent
        {
            get;
            set;
        }
        public NewContentFlag()
        {
           
        }
    }
    

}
