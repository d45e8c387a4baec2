/*
 * Payload holding a single string field and nothing else.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_take_screenshot {
        public string TakeScreenshotFromStudent { get; set; }
    }
}
