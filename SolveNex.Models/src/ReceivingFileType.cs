/*
 * Only Unknown is numbered; the rest count up, so inserting shifts later values.
 */
using System;

namespace SolveNex.Models
{
    public enum ReceivingFileType
    {
        Unknown = 0,
        Image,  //1
        Resource, //2
        Widget, //3
        File,   //4
        SPDocuments, //5
        Object, //6
        Exam,    //7
        WorkPlan //8
    } //.enum
}
