/*
 * Builds content-server endpoint addresses by appending fixed relative paths to one settable base
 * address. Each derived property is recomputed on every read, so setting the base changes all
 * later reads. The base should be set before any of them is used.
 */
using ZALVALIN.SolveNex.Interfaces;
using System;

namespace ZALVALIN.SolveNex.Models.Config
{
    public static class ContentModel
    {
        public static String ZALVALIN_CONTENT_SERVER_BASE_URL { get; set; }
        /// <summary>
        /// The relative path is joined with no separator, so the base must already end with one; a
        /// null base yields just the relative path.
        /// </summary>
        public static String ZALVALIN_CONTENT_SERVER_LICENSE_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "license/license"; } }
        public static String ZALVALIN_CONTENT_SERVER_KEY_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "license/key"; } }

        public static String ZALVALIN_CONTENT_SERVER_OAUTH2_NEW_TOKEN_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "oauth/tokens"; } }
        /// <summary>
        /// In this format template, {0} takes the client id and {1} the client secret when it is
        /// passed to string formatting.
        /// </summary>
        public static String ZALVALIN_CONTENT_SERVER_OAUTH2_NEW_TOKEN_URL_TEMPLATE { get { return ZALVALIN_CONTENT_SERVER_OAUTH2_NEW_TOKEN_URL + "?clientId={0}&clientSecret={1}"; } }

        public static String ZALVALIN_CONTENT_SERVER_OAUTH2_REFRESH_TOKEN_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "oauth/refreshtoken"; } }
        /// <summary>
        /// Same layout as the new-token template, plus {2} for the refresh token.
        /// </summary>
        public static String ZALVALIN_CONTENT_SERVER_OAUTH2_REFRESH_TOKEN_URL_TEMPLATE { get { return ZALVALIN_CONTENT_SERVER_OAUTH2_REFRESH_TOKEN_URL + "?clientId={0}&clientSecret={1}&refreshToken={2}"; } }

        public static String ZALVALIN_CONTENT_SERVER_OAUTH2_VALIDATE_TOKEN_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "oauth/readTokenInfo"; } }
        public static String ZALVALIN_CONTENT_SERVER_CURRICULUM_DATABASE_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "curriculum/get/vitamin"; } }

        public static String ZALVALIN_CONTENT_SERVER_EXPORT_SINGLE_OBJECT_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "export/singleobject"; } }
        public static String ZALVALIN_CONTENT_SERVER_EXPORT_FILE_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "export/file"; } }

        public static String ZALVALIN_CONTENT_SERVER_EXPORT_FRAMEWORK_URL { get { return ZALVALIN_CONTENT_SERVER_BASE_URL + "export/component"; } }
    }
}
