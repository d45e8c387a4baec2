/*
 * Thin wrappers over HttpConnectionUtil.RequestString. They log any exception and return an empty
 * string instead of throwing, so a caller cannot tell a failed request from an empty reply.
 */
using System;
using System.Collections.Specialized;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;

namespace SmartBoardCyleNo.Operations.Web
{
    public class WebOperations
    {
        public static string Post(String uri, NameValueCollection param, HttpConnectionUtil.RequestMethod method)
        {
            try
            {
                // This overload sends an empty header collection.
                return HttpConnectionUtil.RequestString(uri, param, method, new NameValueCollection());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            return String.Empty;
        }

        public static string Post(String uri, NameValueCollection param, HttpConnectionUtil.RequestMethod method, NameValueCollection headers)
        {
            try
            {
                return HttpConnectionUtil.RequestString(uri, param, method, headers);
            
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            return String.Empty;
        }

    }
}
