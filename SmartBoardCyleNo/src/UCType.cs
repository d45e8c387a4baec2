/*
 * User controls pass one of these values to the UCBase constructor to say which content view they
 * are.
 */
namespace SmartBoardCyleNo
{
    public enum UCType
    {
        JOIN_CLASS,
        WEBVIEW,
        IMAGEVIEW,
        SCREENSHARING
    }
}
