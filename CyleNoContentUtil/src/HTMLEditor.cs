/*
 * Declares three static methods, named for a lesson plan, a work plan and an exam, each taking an
 * id and an array of event strings; the work plan and exam methods also take a UserType.
 */
using SolveNex.Models;
using SolveNex.Models.Content;
using SolveNex.Utils;
using CyleNoContentUtil.Common;
using CyleNoUtils.Utils;

namespace CyleNoContentUtil {
    static class HTMLEditor {

        public static void CreateLessonPlanHTML(string id, string[] eventList) {
        }

        public static void CreateWorkPlanHTML(string id, string[] eventList, UserType userType) {
        }

        public static void CreateExamHTML(string id, string[] eventList, UserType userType) {
        }
    }
}
