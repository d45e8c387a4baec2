/*
 * Stores received work plans and exams in the content database; each call opens a DBManager on
 * ContentConstants.CONTENT_DB_PATH and disposes it when done.
 */
using SolveNex.Models.Content;
using CyleNoUtils.Utils;
using SolveNex.Utils;
using CyleNoContentUtil.Common;

namespace CyleNoContentUtil {
    public class OfflineTaskReceiver {
        public static void SaveWorkPlan(ReceivedWorkPlan workPlan) {
            using (DBManager db = new DBManager(ContentConstants.CONTENT_DB_PATH)) {

                db.InsertEntity(workPlan);
            }
        }

        /// <summary>
        /// Instance method, unlike SaveWorkPlan, so it needs an OfflineTaskReceiver object.
        /// </summary>
        public void SaveOnlineExam(Exam exam) {
            using (DBManager db = new DBManager(ContentConstants.CONTENT_DB_PATH)) {

                // Converts the Exam to a ReceivedExam by serializing it to JSON and reading it
                // back, so fields carry over by their serialized names.
                ReceivedExam receivedExam = JsonUtil.DeserializeObject<ReceivedExam>(JsonUtil.SerializeObject(exam, false));
                db.InsertEntity(receivedExam);
            }
        }
    }
}
