/*
 * Three strings: a code with a launch path and a thumbnail path.
 */
using System;
namespace SolveNex.Models.Content.JSON
{
    public class LOJSON
    {

        public string code { get; set; }

        public String launchPath { get; set; }

        public String thumbnailPath { get; set; }

    }
}
