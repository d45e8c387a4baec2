/*
 * Keeps a local SQLite content database and a folder tree under REPO_PATH in step for pages,
 * events, keywords, subobjectives and widgets. At start, InitContentDB tries to read the stored
 * ApplicationInfo. If it cannot, InitFirstRun rebuilds the database from mobileapp.js and each
 * page's own .js file; UpdateContentDB runs the same import through InitUpdate for teacher
 * content. The other methods each open their own DBManager on CONTENT_DB_PATH, so they share no
 * connection, only the database file, the REPO_PATH tree and the static Status. CopyNewContent and
 * UpdateExistingContent bring a RICHBOOKEXPORT folder into the repository, and the package methods
 * build that same layout in a temp folder and zip it, which RenameExamPackageId can later re-key
 * to a new page id.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SolveNex;
using SolveNex.Models;
using SolveNex.Models.Content;
using SolveNex.Utils;
using CyleNoUtils;
using CyleNoUtils.Utils;
using CyleNoContentUtil.Common;
using CyleNoUtils.Views;
using System.IO;
using System.Xml;

using SolveNex.Models.Content.JSON;

namespace CyleNoContentUtil
{
    /// <summary>
    /// All members are static and no connection is kept between calls: each method that touches the
    /// database opens a DBManager on CONTENT_DB_PATH inside a using block and disposes it before
    /// returning.
    /// </summary>
    public class ContentOperations
    {
        /// <summary>
        /// Progress flag for database setup, shared by every caller of this class. It starts as
        /// NotInitialized, the enum's default value. InitContentDB sets it to InProgress, and the
        /// first-run import, InitUpdate or the version-check path set it to Initialized.
        /// </summary>
        public static DBStatus Status;

        public enum DBStatus
        {
            NotInitialized,
            InProgress,
            Initialized
        }

        /// <summary>
        /// Chooses between a full first-run import and leaving the database as it is, by reading
        /// the first ApplicationInfo row. Any exception while reading it counts as a first run.
        /// That includes a missing table, and the NullReferenceException raised when the table is
        /// empty and FirstOrDefault gives null.
        /// </summary>
        public static void InitContentDB()
        {
            // Set before the probe, so Status reads InProgress while the probe and any first-run
            // import are running.
            Status = DBStatus.InProgress;

            //true if no database exists
            bool isFirstRun = false;
            bool isAppUpdated = false;

            // The probe has its own using block so this connection is disposed, and the file no
            // longer held open, before InitFirstRun deletes the database file.
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    //checking database version
                    ApplicationInfo appInfo = db.Entity<ApplicationInfo>().FirstOrDefault();
                    if (!appInfo.Version.Equals(GetContentVersion()))
                    {
                        isAppUpdated = true;
                    }
                }
                catch
                {
                    // Reached for any failure in the probe: no database file or table, an empty
                    // ApplicationInfo table (appInfo is null), or a null Version on the stored
                    // row.
                    isFirstRun = true;
                }
            }

            // InitFirstRun does all its work before returning and sets Status to Initialized at
            // its end, so this branch returns instead of reaching the assignment below.
            if (isFirstRun)
            {
                //First Time Run
                InitFirstRun();
                return;
            }

            // Reached only when ApplicationInfo was read, whether or not its version matched.
            Status = DBStatus.Initialized;
        }

        /// <summary>
        /// Rebuilds the content database from scratch. It removes the database file, writes a
        /// NewContentFlag, and then, if REPO_PATH holds mobileapp.js, imports every page with its
        /// events, keywords, subobjectives and widgets. All rows are gathered in memory and
        /// inserted table by table only after the last page has been parsed. The body runs
        /// synchronously before the method returns, and the Task it returns is null.
        /// </summary>
        private static Task InitFirstRun()
        {
            // Failures while deleting the file or writing the flag, such as a locked file, are
            // swallowed, so the import below still runs against whatever file is present.
            try
            {
                // File.Delete does nothing when the file does not exist, so a real first run with
                // no database passes through this line.
                File.Delete(ContentConstants.CONTENT_DB_PATH);

                using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
                {
                    // Writes a NewContentFlag with NewContent set to true into the new database.
                    // This row is written even when no mobileapp.js exists and nothing else gets
                    // imported.
                    NewContentFlag flag = new NewContentFlag();
                    flag.NewContent = true;
                    db.InsertOrUpdateEntity(flag);
                }
            }
            catch
            {
            }

            // A second connection opens the file created above. Without mobileapp.js the database
            // keeps only the flag row, and Status is still set to Initialized at the end.
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                if (File.Exists(ContentConstants.REPO_PATH + "mobileapp.js"))
                {
                    // Pages are numbered 1, 2, 3 and so on across the whole app, while event
                    // numbers restart at 1 for each page because of the reset at the end of the
                    // page loop. For example, pages with 2 and 3 events give their events 1,2 and
                    // 1,2,3.
                    int sortOrder = 1;
                    int eventSortorder = 1;

                    var jsonStr = File.ReadAllText(ContentConstants.REPO_PATH + "mobileapp.js");
                    // mobileapp.js is parsed as JSON into the app-level page list; each page
                    // carries its events, and each event its keywords and subobjectives.
                    AppJSONData app = JsonUtil.DeserializeObject<AppJSONData>(jsonStr);

                    // Holds the keyword ids already queued for insert across the whole import. A
                    // keyword that appears under several events or subobjectives is inserted once,
                    // while every link row to it is still kept. List.Contains is a linear scan, so
                    // the cost grows with the number of distinct keywords.
                    List<string> addedKeywords = new List<string>();

                    // One list per table. The nested loops fill them, and they are written only
                    // after every page has been read.
                    List<Subobjective> subobjectiveList = new List<Subobjective>();
                    List<EventSubobjective> eventSubobjectiveList = new List<EventSubobjective>();
                    List<Keyword> keywordList = new List<Keyword>();
                    List<SubobjectiveKeyword> subobjectiveKeywordList = new List<SubobjectiveKeyword>();
                    List<Page> pageList = new List<Page>();
                    List<Event> eventList = new List<Event>();
                    List<PageEvent> pageEventList = new List<PageEvent>();
                    List<Widget> widgetList = new List<Widget>();
                    List<EventWidget> eventWidgetList = new List<EventWidget>();
                    List<EventKeyword> eventKeywordList = new List<EventKeyword>();

                    // Each page in mobileapp.js gives one Page row plus its event, keyword and
                    // subobjective rows, and then its widget rows from the page's own file.
                    foreach (PageJSONData pageObj in app.pageList)
                    {
                        Page pageItem = new Page(pageObj);
                        pageItem.SortOrder = sortOrder++;
                        // Pages from this import get the owner "vitamin"; InitUpdate and
                        // CreatePage use "teacher" instead.
                        pageItem.Owner = "vitamin";

                        // The checks run in order. Type 3 wins even if the code contains "WP".
                        // Otherwise a code containing "WP" (case-sensitive) makes a work plan, and
                        // anything else is a lesson plan. Exam pages do not have Visible set here.
                        if (pageItem.Type == 3) //exam
                        {
                            pageItem.PageType = "exam";
                        }
                        else if (pageItem.Code.Contains("WP")) //work plan
                        {
                            pageItem.PageType = "workPlan";
                            pageItem.Visible = true;
                        }
                        else //lesson plan
                        {
                            pageItem.PageType = "lessonPlan";
                            pageItem.Visible = true;
                        }

                        pageList.Add(pageItem);

                        // Events come from the page entry in mobileapp.js. Every event is given
                        // the type "lessonPlan", whatever the page's own type.
                        foreach (EventJSONData eventObj in pageObj.eventList)
                        {
                            Event eventItem = new Event(eventObj);
                            eventItem.SortOrder = eventSortorder++;
                            eventItem.EventType = "lessonPlan";

                            eventList.Add(eventItem);

                            // The PageEvent link is built from the page and event objects in
                            // memory, before either one is inserted.
                            PageEvent pageEvent = new PageEvent(pageItem, eventItem);
                            pageEventList.Add(pageEvent);

                            foreach (KeywordJSONData keywordObj in eventObj.keywordList)
                            {
                                Keyword keyword = new Keyword(keywordObj);
                                // For example, keyword K1 under events E1 and E2 gives one Keyword
                                // row but two EventKeyword rows, (E1,K1) and (E2,K1).
                                if (!addedKeywords.Contains(keyword.Id))
                                {
                                    keywordList.Add(keyword);
                                    addedKeywords.Add(keyword.Id);
                                }

                                EventKeyword eventKeyword = new EventKeyword(eventObj.id, keyword.Id);
                                eventKeywordList.Add(eventKeyword);
                            }

                            foreach (SubobjectiveJSONData subObj in eventObj.subobjectiveList)
                            {
                                // Each subobjective is queued with an EventSubobjective link to
                                // the JSON event id. Its own keywords go through the same
                                // addedKeywords check as event keywords.
                                Subobjective subObjective = new Subobjective(subObj);
                                subobjectiveList.Add(subObjective);

                                EventSubobjective eventSubObjective = new EventSubobjective(eventObj.id, subObjective.Id);
                                eventSubobjectiveList.Add(eventSubObjective);

                                foreach (KeywordJSONData keywordObj in subObj.keywordList)
                                {
                                    Keyword keyword = new Keyword(keywordObj);
                                    if (!addedKeywords.Contains(keyword.Id))
                                    {
                                        keywordList.Add(keyword);
                                        addedKeywords.Add(keyword.Id);
                                    }

                                    // The link uses the subobjective's soID taken from the JSON.
                                    SubobjectiveKeyword subobjectiveKeyword = new SubobjectiveKeyword(subObj.soID, keyword.Id);
                                    subobjectiveKeywordList.Add(subobjectiveKeyword);
                                }
                            }
                        }

                        //get widgets

                        var pageJsonStr = File.ReadAllText(ContentConstants.REPO_PATH + @"PAGES\" + pageItem.Id + @"\" + pageItem.Id + ".js");
                        // Widgets are not in mobileapp.js. They come from
                        // PAGES\<pageId>\<pageId>.js, read just above, whose event list is named
                        // events rather than eventList. A missing page file makes File.ReadAllText
                        // throw out of the method before anything has been inserted.
                        PageJSONData pageJsonData = JsonUtil.DeserializeObject<PageJSONData>(pageJsonStr);
                        foreach (EventJSONData eventJsonData in pageJsonData.events)
                        {
                            foreach (WidgetJSONData widgetJsonData in eventJsonData.widgets)
                            {
                                Widget widgetItem = new Widget(widgetJsonData);
                                widgetList.Add(widgetItem);

                                // The EventWidget gets a fresh Event built from the page file's
                                // event data only to supply the link; that Event is not added to
                                // eventList.
                                EventWidget eventWidgetItem = new EventWidget(new Event(eventJsonData), widgetItem);
                                eventWidgetList.Add(eventWidgetItem);
                            }
                        }

                        // Restarts event numbering for the next page.
                        eventSortorder = 1;
                    }

                    db.InsertEntities(subobjectiveList);
                    db.InsertEntities(eventSubobjectiveList);
                    db.InsertEntities(keywordList);
                    db.InsertEntities(subobjectiveKeywordList);
                    db.InsertEntities(pageList);
                    db.InsertEntities(eventList);
                    db.InsertEntities(pageEventList);
                    db.InsertEntities(widgetList);
                    db.InsertEntities(eventWidgetList);
                    db.InsertEntities(eventKeywordList);

                    // ApplicationInfo is written after every content table. A run that fails
                    // partway therefore leaves it absent, and the next InitContentDB treats the
                    // database as a first run again.
                    ApplicationInfo appInfo = new ApplicationInfo();
                    appInfo.Version = GetContentVersion();
                    // CreateDate is stored in UTC.
                    appInfo.CreateDate = DateTime.UtcNow;
                    appInfo.AppId = app.id;
                    db.InsertOrUpdateEntity(appInfo);
                }
            }

            // Set even when mobileapp.js was missing and nothing was imported.
            Status = DBStatus.Initialized;

            return null;
        }

        /// <summary>
        /// Runs the same mobileapp.js import as InitFirstRun, but against the existing database
        /// without deleting it first, so the rows are added to what is already stored. It differs
        /// in three ways: the owner is "teacher", every page's PageType comes from the argument
        /// instead of from Type and Code, and Visible is left untouched. Exceptions propagate to
        /// UpdateContentDB, which turns them into false.
        /// </summary>
        private static void InitUpdate(PageType pageType)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                if (File.Exists(ContentConstants.REPO_PATH + "mobileapp.js"))
                {
                    int sortOrder = 1;
                    int eventSortorder = 1;

                    var jsonStr = File.ReadAllText(ContentConstants.REPO_PATH + "mobileapp.js");
                    AppJSONData app = JsonUtil.DeserializeObject<AppJSONData>(jsonStr);

                    List<string> addedKeywords = new List<string>();

                    List<Subobjective> subobjectiveList = new List<Subobjective>();
                    List<EventSubobjective> eventSubobjectiveList = new List<EventSubobjective>();
                    List<Keyword> keywordList = new List<Keyword>();
                    List<SubobjectiveKeyword> subobjectiveKeywordList = new List<SubobjectiveKeyword>();
                    List<Page> pageList = new List<Page>();
                    List<Event> eventList = new List<Event>();
                    List<PageEvent> pageEventList = new List<PageEvent>();
                    List<Widget> widgetList = new List<Widget>();
                    List<EventWidget> eventWidgetList = new List<EventWidget>();
                    List<EventKeyword> eventKeywordList = new List<EventKeyword>();

                    // Uses the same page, event, keyword and subobjective walk and the same
                    // numbering as InitFirstRun.
                    foreach (PageJSONData pageObj in app.pageList)
                    {
                        Page pageItem = new Page(pageObj);
                        pageItem.SortOrder = sortOrder++;
                        // Every page in this import gets the same type from the enum name; for
                        // example, PageType.exam gives "exam" for all of them.
                        pageItem.Owner = "teacher";
                        pageItem.PageType = pageType.ToString();
                        pageList.Add(pageItem);

                        foreach (EventJSONData eventObj in pageObj.eventList)
                        {
                            Event eventItem = new Event(eventObj);
                            eventItem.SortOrder = eventSortorder++;
                            eventItem.EventType = "lessonPlan";

                            eventList.Add(eventItem);

                            PageEvent pageEvent = new PageEvent(pageItem, eventItem);
                            pageEventList.Add(pageEvent);

                            foreach (KeywordJSONData keywordObj in eventObj.keywordList)
                            {
                                Keyword keyword = new Keyword(keywordObj);
                                if (!addedKeywords.Contains(keyword.Id))
                                {
                                    keywordList.Add(keyword);
                                    addedKeywords.Add(keyword.Id);
                                }

                                EventKeyword eventKeyword = new EventKeyword(eventObj.id, keyword.Id);
                                eventKeywordList.Add(eventKeyword);
                            }

                            foreach (SubobjectiveJSONData subObj in eventObj.subobjectiveList)
                            {
                                Subobjective subObjective = new Subobjective(subObj);
                                subobjectiveList.Add(subObjective);

                                EventSubobjective eventSubObjective = new EventSubobjective(eventObj.id, subObjective.Id);
                                eventSubobjectiveList.Add(eventSubObjective);

                                foreach (KeywordJSONData keywordObj in subObj.keywordList)
                                {
                                    Keyword keyword = new Keyword(keywordObj);
                                    if (!addedKeywords.Contains(keyword.Id))
                                    {
                                        keywordList.Add(keyword);
                                        addedKeywords.Add(keyword.Id);
                                    }

                                    SubobjectiveKeyword subobjectiveKeyword = new SubobjectiveKeyword(subObj.soID, keyword.Id);
                                    subobjectiveKeywordList.Add(subobjectiveKeyword);
                                }
                            }
                        }

                        //get widgets
                        var pageJsonStr = File.ReadAllText(ContentConstants.REPO_PATH + @"PAGES\" + pageItem.Id + @"\" + pageItem.Id + ".js");
                        // As in InitFirstRun, widgets are read from the page's own .js file in the
                        // repository.
                        PageJSONData pageJsonData = JsonUtil.DeserializeObject<PageJSONData>(pageJsonStr);
                        foreach (EventJSONData eventJsonData in pageJsonData.events)
                        {
                            foreach (WidgetJSONData widgetJsonData in eventJsonData.widgets)
                            {
                                Widget widgetItem = new Widget(widgetJsonData);
                                widgetList.Add(widgetItem);

                                EventWidget eventWidgetItem = new EventWidget(new Event(eventJsonData), widgetItem);
                                eventWidgetList.Add(eventWidgetItem);
                            }
                        }

                        // Restarts event numbering for the next page.
                        eventSortorder = 1;
                    }

                    db.InsertEntities(subobjectiveList);
                    db.InsertEntities(eventSubobjectiveList);
                    db.InsertEntities(keywordList);
                    db.InsertEntities(subobjectiveKeywordList);
                    db.InsertEntities(pageList);
                    db.InsertEntities(eventList);
                    db.InsertEntities(pageEventList);
                    db.InsertEntities(widgetList);
                    db.InsertEntities(eventWidgetList);
                    db.InsertEntities(eventKeywordList);

                    ApplicationInfo appInfo = new ApplicationInfo();
                    appInfo.Version = GetContentVersion();
                    appInfo.CreateDate = DateTime.UtcNow;
                    appInfo.AppId = app.id;
                    // Writes an ApplicationInfo row with the current assembly version and the app
                    // id from mobileapp.js, again after all content tables.
                    db.InsertOrUpdateEntity(appInfo);
                }

                // Set inside the using block, both after the import and when mobileapp.js is
                // missing.
                Status = DBStatus.Initialized;
            }
        }

        /// <summary>
        /// Creates a page row for teacher-made content, links the given event ids to it, and then
        /// has HTMLEditor generate the page's HTML according to pageType. userType is passed only
        /// to the work plan and exam generators.
        /// </summary>
        public static void CreatePage(string title, string[] eventList, PageType pageType, UserType userType)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                // A GUID with its dashes removed gives a 32-character hex id. The same id is
                // handed to HTMLEditor and later names PAGES/<id> for DeletePageFolder.
                string pageId = Guid.NewGuid().ToString();
                pageId = pageId.Replace("-", "");

                // Text fields are set to empty strings rather than left null. Imported pages are
                // numbered from 1, while these teacher pages all carry SortOrder 0 and Type 0.
                Page page = new Page
                {
                    Id = pageId,
                    Title = title,
                    Code = string.Empty,
                    Description = string.Empty,
                    Coursename = string.Empty,
                    Classroom = 0,
                    Thumbnail = string.Empty,
                    Assesment = false,
                    Type = 0,
                    SortOrder = 0,
                    PageType = pageType.ToString(),
                    Owner = "teacher"
                };

                // The page and its PageEvent links are committed together. HTML is generated only
                // after Commit, so an insert that throws produces no files.
                db.BeginTransaction();

                db.InsertEntity(page);

                // An empty eventList creates a page with no links.
                foreach (string eventId in eventList)
                {
                    db.InsertEntity(new PageEvent { PageId = pageId, EventId = eventId });
                }

                db.Commit();

                // A pageType outside these three cases stores the page but generates no HTML.
                switch (pageType)
                {
                    case PageType.lessonPlan:
                        HTMLEditor.CreateLessonPlanHTML(pageId, eventList);
                        break;
                    case PageType.workPlan:
                        HTMLEditor.CreateWorkPlanHTML(pageId, eventList, userType);
                        break;
                    case PageType.exam:
                        HTMLEditor.CreateExamHTML(pageId, eventList, userType);
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces a page's title and event links and regenerates its HTML from scratch. pageType
        /// picks the generator but is not written back to the stored page, and the page row keeps
        /// its earlier type.
        /// </summary>
        public static void UpdatePage(string id, string title, string[] eventList, PageType pageType, UserType userType)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                Page page = db.Find<Page>(id);
                if (page != null)
                {
                    page.Title = title;
                    db.UpdateEntity(page);

                    // All existing links are deleted before the new list is inserted, so the
                    // result is exactly eventList. For example, old links [E1,E2] with a new list
                    // [E2,E3] end as [E2,E3].
                    db.DeleteEntities<PageEvent>("PageId", page.Id);

                    foreach (string eventId in eventList)
                    {
                        db.InsertEntity(new PageEvent { PageId = id, EventId = eventId });
                    }

                    // The old folder is removed before the generator writes new files, so files
                    // made for the previous event list do not linger.
                    DeletePageFolder(id);

                    switch (pageType)
                    {
                        case PageType.lessonPlan:
                            HTMLEditor.CreateLessonPlanHTML(id, eventList);
                            break;
                        case PageType.workPlan:
                            HTMLEditor.CreateWorkPlanHTML(id, eventList, userType);
                            break;
                        case PageType.exam:
                            HTMLEditor.CreateExamHTML(id, eventList, userType);
                            break;
                    }
                }
                else
                {
                    // A missing page is only logged; nothing is changed and no exception is
                    // thrown.
                    Logger.LogError("Page could not be found where page id is " + id);
                }
            }
        }

        /// <summary>
        /// Removes the page row, its ContentPage and PageEvent rows, and its PAGES folder. Event
        /// and Widget rows and their own link rows are left in place. A missing page is only
        /// logged.
        /// </summary>
        public static void DeletePage(string id)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                Page page = db.Find<Page>(id);
                if (page != null)
                {
                    db.DeleteEntity<Page>(page.Id);
                    db.DeleteEntities<ContentPage>("PageId", page.Id);
                    db.DeleteEntities<PageEvent>("PageId", page.Id);
                    DeletePageFolder(id);
                }
                else
                {
                    Logger.LogError("Page could not be found where page id is " + id);
                }
            }
        }

        /// <summary>
        /// Looks up the PageEvent links for the page and then loads the Event rows by id. The first
        /// ToList runs the filtered query, and Select then projects the ids in memory. Any error
        /// gives an empty list rather than an exception, so callers cannot tell a failure apart
        /// from a page with no events.
        /// </summary>
        public static List<Event> GetEventsOfPage(string pageId)
        {
            List<Event> events = new List<Event>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    List<string> eventIds = db.Entity<PageEvent>()
                                            .Where(pe => pe.PageId == pageId)
                                            .ToList()
                                            .Select(pe => pe.EventId)
                                            .ToList();
                    events = db.FindAll<Event>(eventIds);
                }
                catch { }
            }

            return events;
        }

        /// <summary>
        /// Follows page, PageEvent, Event, EventWidget and then Widget. The ids of every widget
        /// linked to any of the page's events are gathered and then loaded in one FindAll. A widget
        /// linked to two of the events has its id gathered twice. Any error returns an empty list,
        /// because widgetList is assigned only at the end.
        /// </summary>
        public static List<Widget> GetWidgetsOfPage(string pageId)
        {
            List<string> widgetIds = new List<string>();
            List<Event> eventList = new List<Event>();
            List<Widget> widgetList = new List<Widget>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    List<string> eventIds = db.Entity<PageEvent>()
                                            .Where(pe => pe.PageId == pageId)
                                            .ToList()
                                            .Select(pe => pe.EventId)
                                            .ToList();
                    eventList = db.FindAll<Event>(eventIds);

                    foreach (Event eventItem in eventList)
                    {
                        List<string> ids = db.Entity<EventWidget>()
                                            .Where(ew => ew.EventId == eventItem.Id)
                                            .ToList()
                                            .Select(ew => ew.WidgetId)
                                            .ToList();
                        if (ids.Count != 0)
                            widgetIds.AddRange(ids);
                    }

                    widgetList = db.FindAll<Widget>(widgetIds);
                }
                catch { }
            }

            return widgetList;
        }

        /// <summary>
        /// Returns every Page row, both imported and teacher-made. A read failure, such as a
        /// missing table, returns an empty list.
        /// </summary>
        public static List<Page> GetAllPages()
        {
            List<Page> pages = new List<Page>();
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    pages = db.Entity<Page>().ToList();
                }
                catch
                {

                }
            }

            return pages;
        }

        /// <summary>
        /// Has no try/catch, so database errors reach the caller. A missing id gives whatever Find
        /// returns, which UpdatePage and DeletePage check against null.
        /// </summary>
        public static Page GetPage(string pageId)
        {
            Page page = null;
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                page = db.Find<Page>(pageId);
            }
            return page;
        }

        /// <summary>
        /// Filters PageObject rows on both the event id and the page id. The list is empty when
        /// nothing matches or the read fails.
        /// </summary>
        public static List<PageObject> GetPageObjectsofEventbyId(string pageId, string eventId)
        {
            List<PageObject> pageObjects = new List<PageObject>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    pageObjects = db.Entity<PageObject>().Where(x => x.eventid == eventId && x.pageid == pageId).ToList();
                }
                catch
                {
                }
            }

            return pageObjects;
        }

        /// <summary>
        /// Writes the whole list in one InsertEntities call.
        /// </summary>
        public static void InsertOrUpdateMobileAppList(List<SharepointMobileApp> mobileAppList)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertEntities(mobileAppList);
            }
        }

        /// <summary>
        /// Returns the stored mobile apps whose content is present on disk. An app counts when its
        /// LmsID maps to a ContentPage by ContentId and REPO_PATH/PAGES/&lt;that PageId&gt; exists
        /// as a folder. Each app costs one more database open through
        /// GetContentPageDataByContentId. A failed read of the app table returns an empty list.
        /// </summary>
        public static List<SharepointMobileApp> GetDownloadedMobileAppList()
        {
            List<SharepointMobileApp> downloadedMobileAppList = new List<SharepointMobileApp>();
            List<SharepointMobileApp> mobileAppList = new List<SharepointMobileApp>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    mobileAppList = db.Entity<SharepointMobileApp>().ToList();
                }
                catch { }
            }

            string pagesFolder = Path.Combine(ContentConstants.REPO_PATH, "PAGES");
            foreach (SharepointMobileApp mobileApp in mobileAppList)
            {
                // LmsID is matched against ContentPage.ContentId, and apps with no mapping are
                // left out.
                ContentPage contentPage = GetContentPageDataByContentId(mobileApp.LmsID);
                if (contentPage != null)
                {
                    // Only the page folder's existence is checked, not its contents.
                    if (Directory.Exists(Path.Combine(pagesFolder, contentPage.PageId)))
                    {
                        downloadedMobileAppList.Add(mobileApp);
                    }
                }
            }

            return downloadedMobileAppList;
        }

        /// <summary>
        /// Deletes PAGES/&lt;id&gt; with everything in it. A missing folder is a no-op.
        /// </summary>
        public static void DeletePageFolder(string id)
        {
            string pageFolder = Path.Combine(ContentConstants.REPO_PATH, "PAGES", id);
            if (Directory.Exists(pageFolder))
            {
                Directory.Delete(pageFolder, true);
            }
        }

        /// <summary>
        /// Records a page sent as a work plan. The sent copy gets a new dashless GUID as its id,
        /// separate from OriginalPageId, and the classrooms are joined with commas, for example
        /// ["5A","6B"] becomes "5A,6B". Insert errors propagate, and the saved object is returned
        /// with its generated SentPageId.
        /// </summary>
        public static SentWorkPlan CreateAndSaveWorkPlan(string pageId, string[] classroomList, string sessionId, string userId, string contentId, string title)
        {
            SentWorkPlan sentWorkPlan = new SentWorkPlan
            {
                OriginalPageId = pageId,
                SentPageId = Guid.NewGuid().ToString().Replace("-", ""),
                AssignedClassroomList = string.Join(",", classroomList),
                SessionId = sessionId,
                UserId = userId,
                ContentID = contentId,
                Title = title,
                AssignmentDate = DateTime.UtcNow
            };

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertEntity(sentWorkPlan);
            }

            return sentWorkPlan;
        }

        /// <summary>
        /// Builds and stores a SentExam from the exam page's title and id plus the given schedule
        /// and options; sentPageId comes from the caller. The event list keeps only events whose
        /// DisplayName is non-empty: events E1 (named), E2 (empty) and E3 (named) give "E1,E3".
        /// pageId must exist, because a missing page leaves examPage null and the next line throws.
        /// </summary>
        public static SentExam CreateAndSaveSentExam(string pageId, string sentPageId, string[] classroomList, string[] userList, DateTime startDate, DateTime endDate, int duration, bool randomization, bool resultVisible, string examType, string sessionId)
        {
            SentExam sentExam = null;
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                Page examPage = db.Find<Page>(pageId);
                // GetEventsOfPage opens a second DBManager on the same file while this one is
                // still open.
                List<Event> allExamEvents = GetEventsOfPage(examPage.Id);
                sentExam = new SentExam
                {
                    Title = examPage.Title,
                    OriginalPageId = examPage.Id,
                    SentPageId = sentPageId,
                    AssignedClassroomList = string.Join(",", classroomList),
                    AssignedEventList = string.Join(",", allExamEvents.Where(e => !string.IsNullOrEmpty(e.DisplayName)).Select(e => e.Id).ToList()),
                    AssignedUserList = string.Join(",", userList),
                    StartDate = startDate,
                    EndDate = endDate,
                    Duration = duration,
                    Randomization = randomization,
                    ResultVisible = resultVisible,
                    ExamType = examType,
                    SessionId = sessionId
                };

                db.InsertEntity(sentExam);
            }

            return sentExam;
        }

        /// <summary>
        /// Matches TestReport rows on both Id and Classroom. The list is empty when nothing matches
        /// or the read fails.
        /// </summary>
        public static List<TestReport> GetTestReportsOfExam(string id, string classroom)
        {
            List<TestReport> testReports = new List<TestReport>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    testReports = db.Entity<TestReport>().Where(tp => tp.Id == id && tp.Classroom == classroom).ToList();
                }
                catch { }
            }

            return testReports;
        }

        public static List<SentExam> GetSentExamList(string classroom)
        {
            List<SentExam> sentExamList = new List<SentExam>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                // For example, with classroom "5A", a row holding "15A,6B" passes the substring
                // filter, but its split gives ["15A","6B"], so it is dropped; a row holding
                // "5A,6B" is kept.
                try
                {
                    // The query narrows by substring; the list is then matched by whole names.
                    sentExamList = db.Entity<SentExam>().Where(se => se.AssignedClassroomList.Contains(classroom)).ToList()
                                    .Where(se => se.AssignedClassroomList.Split(',').Contains(classroom)).ToList();
                }
                catch { }
            }

            return sentExamList;
        }

        /// <summary>
        /// Exact match on SessionId; errors give an empty list.
        /// </summary>
        public static List<SentExam> GetSentExamListBySessionId(string sessionId)
        {
            List<SentExam> sentExamList = new List<SentExam>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    sentExamList = db.Entity<SentExam>().Where(se => se.SessionId == sessionId).ToList();
                }
                catch { }
            }

            return sentExamList;
        }

        /// <summary>
        /// No error handling: a read failure propagates, and a missing id gives whatever Find
        /// returns.
        /// </summary>
        public static ReceivedExam GetReceivedExam(string id)
        {
            ReceivedExam receivedExam = null;
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                receivedExam = db.Find<ReceivedExam>(id);
            }

            return receivedExam;
        }

        public static void InsertOrUpdateEndedExam(SentExam sentExam)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertOrUpdateEntity(sentExam);
            }
        }

        /// <summary>
        /// Plain insert; errors propagate to the caller.
        /// </summary>
        public static void InsertTestReport(TestReport testReport)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertEntity(testReport);
            }
        }

        /// <summary>
        /// Selects every page whose PageType is "workPlan", whether it was imported (Code
        /// containing "WP") or created or imported by InitUpdate with PageType.workPlan.
        /// </summary>
        public static List<Page> GetReceivedWorkPlanList()
        {
            List<Page> receivedWorkPlanList = new List<Page>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    receivedWorkPlanList = db.Entity<Page>().Where(e => e.PageType == "workPlan").ToList();
                }
                catch { }
            }

            return receivedWorkPlanList;
        }

        public static void InsertOrUpdateContentPageData(ContentPage contentPage)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertOrUpdateEntity(contentPage);
            }
        }

        /// <summary>
        /// Returns the first ContentPage with this PageId, or null. Errors propagate, unlike in the
        /// list getters.
        /// </summary>
        public static ContentPage GetContentPageDataByPageId(string pageId)
        {
            ContentPage contentPage = null;

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                contentPage = db.Entity<ContentPage>().FirstOrDefault(e => e.PageId == pageId);
            }

            return contentPage;
        }

        /// <summary>
        /// Used by GetDownloadedMobileAppList to map an app's LmsID to its page; returns the first
        /// match or null.
        /// </summary>
        public static ContentPage GetContentPageDataByContentId(string contentId)
        {
            ContentPage contentPage = null;

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                contentPage = db.Entity<ContentPage>().FirstOrDefault(e => e.ContentId == contentId);
            }

            return contentPage;
        }

        public static void InsertOrUpdateWidget(Widget widget)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertOrUpdateEntity(widget);
            }
        }

        /// <summary>
        /// Looks widgets up by itemNum rather than by Id, and returns the first match or null.
        /// </summary>
        public static Widget GetWidgetByCode(string widgetCode)
        {
            Widget widget = null;

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                widget = db.Entity<Widget>().FirstOrDefault(w => w.itemNum == widgetCode);
            }

            return widget;
        }

        public static Widget GetWidgetById(string widgetId)
        {
            Widget widget = null;
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                widget = db.Find<Widget>(widgetId);
            }

            return widget;
        }

        /// <summary>
        /// Compares the given widget with the stored row that has the same Id. No row gives Open, a
        /// stored version lower than the given one gives Update, and anything else gives Run. For
        /// example, stored 2 and given 3 gives Update, while stored 3 with given 3 or given 2 gives
        /// Run.
        /// </summary>
        public static WidgetStatus CheckWidgetStatus(Widget widget)
        {
            Widget currentWidget = null;

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                currentWidget = db.Find<Widget>(widget.Id);
            }

            if (currentWidget == null)
            {
                return WidgetStatus.Open;
            }
            else if (currentWidget.version < widget.version)
            {
                return WidgetStatus.Update;
            }
            return WidgetStatus.Run;
        }

        /// <summary>
        /// Folder of one widget in the repository; the version subfolders read by CheckObjectStatus
        /// and GetWidgetTitle sit below it.
        /// </summary>
        public static string GetWidgetDirectory(Widget widget)
        {
            return Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", widget.Id);
        }

        public static string GetWidgetDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH, "WIDGETS");
        }

        public static string GetFrameworkFilesDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH, "FRAMEWORKFILES");
        }

        /// <summary>
        /// This method and the next two join strings before calling Path.Combine, so REPO_PATH must
        /// end with a separator for the result to lie inside GetFrameworkFilesDirectory. The paths
        /// built as REPO_PATH + "mobileapp.js" rely on the same.
        /// </summary>
        public static string GetExternalWidgetFrameworkDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH + "FRAMEWORKFILES", "EXTERNALWIDGETFRAMEWORK");
        }

        public static string GetPageFrameworkDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH + "FRAMEWORKFILES", "PAGEFRAMEWORK");
        }

        public static string GetWidgetFrameworkDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH + "FRAMEWORKFILES", "WIDGETFRAMEWORK");
        }

        /// <summary>
        /// The same folder that CopyNewContent and UpdateExistingContent replace from the export's
        /// PLAYER folder.
        /// </summary>
        public static string GetFlashPlayerDirectory()
        {
            return Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", "PLAYER");
        }

        /// <summary>
        /// Works from disk rather than from the database. The first subfolder of WIDGETS/&lt;id&gt;
        /// is taken as the installed version number. No widget folder gives Open, and a folder with
        /// no subfolders counts as version 0. For example, WIDGETS/abc/3 gives Update for a
        /// widget.version of 4 and Run for 3.
        /// </summary>
        public static WidgetStatus CheckObjectStatus(Widget widget)
        {
            string contentDirectory = Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", widget.Id);
            int currentVersion = 0;
            if (Directory.Exists(contentDirectory))
            {
                if (Directory.GetDirectories(contentDirectory).Length > 0)
                {
                    string currentVersionDirectory = Directory.GetDirectories(contentDirectory).First();
                    // The folder name after the last backslash must parse as an integer, otherwise
                    // Int32.Parse throws FormatException. The backslash means paths must use
                    // Windows separators for this to find the name.
                    currentVersion = Int32.Parse(currentVersionDirectory.Substring(currentVersionDirectory.LastIndexOf("\\") + 1));
                }
                if (currentVersion < widget.version)
                {
                    return WidgetStatus.Update;
                }

                return WidgetStatus.Run;
            }
            return WidgetStatus.Open;
        }

        /// <summary>
        /// Returns a path relative to REPO_PATH; for example, id "abc" gives WIDGETS/abc/abc.jpg.
        /// GetSingleObjectThumbnail, by contrast, reads the file itself.
        /// </summary>
        public static string GetWidgetThumbnail(string id)
        {
            return Path.Combine("WIDGETS", id, id + ".jpg");
        }

        /// <summary>
        /// Reads WIDGETS/&lt;id&gt;/&lt;version&gt;/imsmanifest.xml and returns the text of the
        /// first title element after the first item element. A missing manifest or a manifest with
        /// no item element gives an empty string.
        /// </summary>
        public static string GetWidgetTitle(string id, int version)
        {
            string title = string.Empty;
            string manifest = Path.Combine(GetWidgetDirectory(), id, version.ToString(), "imsmanifest.xml");
            if (File.Exists(manifest))
            {
                using (XmlReader reader = XmlReader.Create(manifest))
                {
                    if (reader.ReadToFollowing("item"))
                    {
                        // ReadToFollowing only moves forward, so a title that appears before the
                        // first item is skipped.
                        reader.ReadToFollowing("title");
                        title = reader.ReadElementContentAsString();
                    }
                }
            }

            return title;
        }

        /// <summary>
        /// Writes the whole list in one InsertEntities call.
        /// </summary>
        public static void InsertOrUpdateSharepointSingleObjectList(List<SharepointSingleObje> singleObjectsList)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertEntities(singleObjectsList);
            }
        }

        /// <summary>
        /// Returns the stored single objects whose WIDGETS/&lt;LOId&gt; folder exists. It creates
        /// the WIDGETS folder first if it is missing, so calling it has that side effect even when
        /// the table is empty.
        /// </summary>
        public static List<SharepointSingleObje> GetDownloadedSingleObjectsList()
        {
            List<SharepointSingleObje> downloadedSingleObjectsList = new List<SharepointSingleObje>();

            List<SharepointSingleObje> singleObjectsList = new List<SharepointSingleObje>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    singleObjectsList = db.Entity<SharepointSingleObje>().ToList();
                }
                catch { }
            }

            string widgetsFolder = Path.Combine(ContentConstants.REPO_PATH, "WIDGETS");

            if (!Directory.Exists(widgetsFolder))
            {
                Directory.CreateDirectory(widgetsFolder);
            }

            foreach (SharepointSingleObje singleObject in singleObjectsList)
            {
                // Only the folder's existence is checked, not its version subfolders.
                if (Directory.Exists(Path.Combine(widgetsFolder, singleObject.LOId)))
                {
                    downloadedSingleObjectsList.Add(singleObject);
                }
            }

            return downloadedSingleObjectsList;
        }

        /// <summary>
        /// Returns the bytes of WIDGETS/&lt;loId&gt;/&lt;loId&gt;.jpg, or an empty array, never
        /// null, when the file is missing.
        /// </summary>
        public static byte[] GetSingleObjectThumbnail(string loId)
        {
            byte[] thumbnail = null;
            string widgetsFolder = Path.Combine(ContentConstants.REPO_PATH, "WIDGETS");
            string thumbnailFile = Path.Combine(widgetsFolder, loId, loId + ".jpg");
            if (File.Exists(thumbnailFile))
            {
                thumbnail = File.ReadAllBytes(thumbnailFile);
            }
            else
            {
                thumbnail = new byte[0];
            }

            return thumbnail;
        }

        public static void InsertOrUpdateSharepointDocumentsList(List<SharepointDocument> sharepointDocumentsList)
        {
            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                db.InsertEntities(sharepointDocumentsList);
            }
        }

        /// <summary>
        /// Documents are looked for in a fixed subfolder of the user's personal folder rather than
        /// in REPO_PATH. That folder is created if it is missing, and a document counts when a file
        /// named by its FileLeafRef exists there.
        /// </summary>
        public static List<SharepointDocument> GetDownloadedSharepointDocumentsList()
        {
            List<SharepointDocument> downloadedSharepointDocumentsList = new List<SharepointDocument>();

            List<SharepointDocument> sharepointDocumentsList = new List<SharepointDocument>();

            using (var db = new DBManager(ContentConstants.CONTENT_DB_PATH))
            {
                try
                {
                    sharepointDocumentsList = db.Entity<SharepointDocument>().ToList();
                }
                catch { }
            }

            string documentsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VCollab");

            if (!Directory.Exists(documentsFolder))
            {
                Directory.CreateDirectory(documentsFolder);
            }

            foreach (SharepointDocument sharepointDocuments in sharepointDocumentsList)
            {
                // The match is by file name only; subfolders are not searched.
                if (File.Exists(Path.Combine(documentsFolder, sharepointDocuments.FileLeafRef)))
                {
                    downloadedSharepointDocumentsList.Add(sharepointDocuments);
                }
            }

            return downloadedSharepointDocumentsList;
        }

        /// <summary>
        /// Merges a RICHBOOKEXPORT export under newContentPath into REPO_PATH; on any error it logs
        /// and returns false. Pages, events and widgets are merged: files are overwritten and files
        /// found only in the repository remain. The three framework subfolders and the widget
        /// player folder are deleted first, so they end up as exact copies. Both mobileapp files
        /// must exist in the export; otherwise File.Copy throws and the result is false, possibly
        /// after the folders have already been copied.
        /// </summary>
        public static bool CopyNewContent(string newContentPath)
        {
            try
            {
                //new content folder paths (given folder)
                string richBookExport = Path.Combine(newContentPath, "RICHBOOKEXPORT");
                string pagesFolder = Path.Combine(richBookExport, "PAGES");
                string eventsFolder = Path.Combine(richBookExport, "EVENTS");
                string widgetsFolder = Path.Combine(richBookExport, "WIDGETS");
                string frameworkFilesFolder = Path.Combine(richBookExport, "FRAMEWORKFILES");
                string externalWidgetFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "EXTERNALWIDGETFRAMEWORK");
                string pageFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "PAGEFRAMEWORK");
                string widgetFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "WIDGETFRAMEWORK");
                string mobileAppJs = Path.Combine(richBookExport, "mobileapp.js");
                string mobileAppJson = Path.Combine(richBookExport, "mobileapp.json");
                string widgetPlayerFolder = Path.Combine(widgetsFolder, "PLAYER");

                //destination content paths (repo path)
                string destRepoPath = ContentConstants.REPO_PATH;
                string destPagesFolder = Path.Combine(destRepoPath, "PAGES");
                string destEventsFolder = Path.Combine(destRepoPath, "EVENTS");
                string destWidgetsFolder = Path.Combine(destRepoPath, "WIDGETS");
                string destFrameworkFilesFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES");
                string destExternalWidgetFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "EXTERNALWIDGETFRAMEWORK");
                string destPageFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "PAGEFRAMEWORK");
                string destWidgetFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "WIDGETFRAMEWORK");
                string destMobileAppJs = Path.Combine(destRepoPath, "mobileapp.js");
                string destMobileAppJson = Path.Combine(destRepoPath, "mobileapp.json");
                string destPlayerFolder = Path.Combine(destWidgetsFolder, "PLAYER");

                // Creates the repository root so the merges below have a parent; DirectoryCopy
                // also creates its own targets.
                if (!Directory.Exists(destRepoPath))
                {
                    Directory.CreateDirectory(destRepoPath);
                }

                if (Directory.Exists(pagesFolder))
                {
                    DirectoryCopy(pagesFolder, destPagesFolder, true);
                }

                if (Directory.Exists(eventsFolder))
                {
                    DirectoryCopy(eventsFolder, destEventsFolder, true);
                }

                if (Directory.Exists(widgetsFolder))
                {
                    DirectoryCopy(widgetsFolder, destWidgetsFolder, true);
                }

                // Only the three known framework subfolders are cleared. Any other folder under
                // FRAMEWORKFILES is merged the way pages are.
                if (Directory.Exists(frameworkFilesFolder))
                {
                    if (Directory.Exists(destExternalWidgetFrameworkFolder))
                    {
                        Directory.Delete(destExternalWidgetFrameworkFolder, true);
                    }
                    if (Directory.Exists(destPageFrameworkFolder))
                    {
                        Directory.Delete(destPageFrameworkFolder, true);
                    }
                    if (Directory.Exists(destWidgetFrameworkFolder))
                    {
                        Directory.Delete(destWidgetFrameworkFolder, true);
                    }

                    DirectoryCopy(frameworkFilesFolder, destFrameworkFilesFolder, true);
                }

                // PLAYER was already merged as part of WIDGETS above. Deleting and copying it
                // again here drops player files that are no longer in the export.
                if (Directory.Exists(widgetPlayerFolder))
                {
                    if (Directory.Exists(destPlayerFolder))
                    {
                        Directory.Delete(destPlayerFolder, true);
                    }

                    Directory.CreateDirectory(destPlayerFolder);

                    DirectoryCopy(widgetPlayerFolder, destPlayerFolder, true);
                }

                // mobileapp.js is the file InitFirstRun and InitUpdate read, so after this copy a
                // call to UpdateContentDB imports the new page list.
                File.Copy(mobileAppJs, destMobileAppJs, true);
                File.Copy(mobileAppJson, destMobileAppJson, true);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "ContenyCopyFailed-");
                return false;
            }
        }

        /// <summary>
        /// Works like CopyNewContent but is selective. Each id in eventsToUpdate and
        /// widgetsToUpdate has its repository folder deleted, recreated and filled from the export,
        /// and PAGES is not touched. The framework and player folders are replaced in the same way,
        /// and the mobileapp files are overwritten. Each listed folder must already exist in the
        /// repository, and each framework subfolder too when the export has FRAMEWORKFILES;
        /// Directory.Delete throws on a missing folder, and the method then logs and returns false.
        /// </summary>
        public static bool UpdateExistingContent(string newContentPath, List<string> eventsToUpdate, List<string> widgetsToUpdate)
        {
            try
            {
                //new content folder paths (given folder)
                string richBookExport = Path.Combine(newContentPath, "RICHBOOKEXPORT");
                string pagesFolder = Path.Combine(richBookExport, "PAGES");
                string eventsFolder = Path.Combine(richBookExport, "EVENTS");
                string widgetsFolder = Path.Combine(richBookExport, "WIDGETS");
                string frameworkFilesFolder = Path.Combine(richBookExport, "FRAMEWORKFILES");
                string externalWidgetFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "EXTERNALWIDGETFRAMEWORK");
                string pageFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "PAGEFRAMEWORK");
                string widgetFrameworkFolder = Path.Combine(richBookExport, "FRAMEWORKFILES", "WIDGETFRAMEWORK");
                string mobileAppJs = Path.Combine(richBookExport, "mobileapp.js");
                string mobileAppJson = Path.Combine(richBookExport, "mobileapp.json");
                string widgetPlayerFolder = Path.Combine(widgetsFolder, "PLAYER");

                //destination content paths (repo path)
                string destRepoPath = ContentConstants.REPO_PATH;
                string destPagesFolder = Path.Combine(destRepoPath, "PAGES");
                string destEventsFolder = Path.Combine(destRepoPath, "EVENTS");
                string destWidgetsFolder = Path.Combine(destRepoPath, "WIDGETS");
                string destFrameworkFilesFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES");
                string destExternalWidgetFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "EXTERNALWIDGETFRAMEWORK");
                string destPageFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "PAGEFRAMEWORK");
                string destWidgetFrameworkFolder = Path.Combine(destRepoPath, "FRAMEWORKFILES", "WIDGETFRAMEWORK");
                string destMobileAppJs = Path.Combine(destRepoPath, "mobileapp.js");
                string destMobileAppJson = Path.Combine(destRepoPath, "mobileapp.json");
                string destPlayerFolder = Path.Combine(destWidgetsFolder, "PLAYER");

                if (!Directory.Exists(destRepoPath))
                {
                    Directory.CreateDirectory(destRepoPath);
                }

                if (eventsToUpdate.Count > 0)
                {
                    foreach (string eventId in eventsToUpdate)
                    {
                        // Deleting before copying makes the event folder an exact copy of the
                        // export, so a file removed from event E1 in the export is removed here
                        // too.
                        Directory.Delete(Path.Combine(destEventsFolder, eventId), true);
                        Directory.CreateDirectory(Path.Combine(destEventsFolder, eventId));
                        DirectoryCopy(Path.Combine(eventsFolder, eventId), Path.Combine(destEventsFolder, eventId), true);
                    }
                }

                if (widgetsToUpdate.Count > 0)
                {
                    foreach (string widgetId in widgetsToUpdate)
                    {
                        // Widget folders are replaced whole, including every version subfolder
                        // below them.
                        Directory.Delete(Path.Combine(destWidgetsFolder, widgetId), true);
                        Directory.CreateDirectory(Path.Combine(destWidgetsFolder, widgetId));
                        DirectoryCopy(Path.Combine(widgetsFolder, widgetId), Path.Combine(destWidgetsFolder, widgetId), true);
                    }
                }

                // Unlike in CopyNewContent, these three deletes have no existence checks.
                if (Directory.Exists(frameworkFilesFolder))
                {
                    Directory.Delete(destExternalWidgetFrameworkFolder, true);
                    Directory.Delete(destPageFrameworkFolder, true);
                    Directory.Delete(destWidgetFrameworkFolder, true);
                    DirectoryCopy(frameworkFilesFolder, destFrameworkFilesFolder, true);
                }

                // Same replacement of the player folder as in CopyNewContent, done after the
                // listed widget folders.
                if (Directory.Exists(widgetPlayerFolder))
                {
                    if (Directory.Exists(destPlayerFolder))
                    {
                        Directory.Delete(destPlayerFolder, true);
                    }

                    Directory.CreateDirectory(destPlayerFolder);

                    DirectoryCopy(widgetPlayerFolder, destPlayerFolder, true);
                }

                File.Copy(mobileAppJs, destMobileAppJs, true);
                File.Copy(mobileAppJson, destMobileAppJson, true);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Content Copy Failed-");
                return false;
            }
        }

        /// <summary>
        /// Runs InitUpdate, giving every imported page the type pageType, and turns any exception
        /// into a logged false.
        /// </summary>
        public static bool UpdateContentDB(PageType pageType)
        {
            try
            {
                InitUpdate(pageType);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Update DB Failed-");
                return false;
            }
        }

        /// <summary>
        /// Copies the files of sourceDirName into destDirName, overwriting files with the same
        /// name, and recurses into subfolders when copySubDirs is true. Files already in the
        /// destination but not in the source are kept. With copySubDirs false, only the top-level
        /// files are copied.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // CreateDirectory also creates any missing parents, so callers can copy into paths
            // that do not exist yet, as the package methods do.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Builds &lt;temp&gt;/&lt;packageId&gt;/RICHBOOKEXPORT with the page folder, the mobileapp
        /// files, and the EVENTS and WIDGETS folders of the page's linked events and widgets. It
        /// then writes examMetaData to exam.metadata beside RICHBOOKEXPORT and zips the whole temp
        /// folder to tempZipPath; the layout is the one CopyNewContent reads. The page folder must
        /// hold mobileapp.json and mobileapp.js, otherwise the method logs and returns false after
        /// the page folder has already been copied.
        /// </summary>
        public static bool CreateExamPackage(string packageId, string pageId, string tempZipPath, string examMetaData)
        {
            try
            {
                string pageFolder = Path.Combine(ContentConstants.REPO_PATH, "PAGES", pageId);
                string outputDirectory = Path.Combine(Path.GetTempPath(), packageId);
                string mobileAppJSonFileOriginal = Path.Combine(pageFolder, "mobileapp.json");
                string mobileAppJSFileOriginal = Path.Combine(pageFolder, "mobileapp.js");
                string mobileAppJSonFileTarget = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.json");
                string mobileAppJSFileTarget = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.js");
                // Events and widgets come from the database links. If a linked event or widget has
                // no folder in the repository, DirectoryCopy throws and the method returns false.
                List<Event> events = GetEventsOfPage(pageId);
                List<Widget> widgets = GetWidgetsOfPage(pageId);
                Directory.CreateDirectory(Path.Combine(outputDirectory, "RICHBOOKEXPORT"));
                // The page folder is copied whole, so the package also holds copies of the
                // mobileapp files inside PAGES/<pageId>; RenameExamPackageId removes them.
                DirectoryCopy(pageFolder, Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", pageId), true);
                if (File.Exists(mobileAppJSonFileOriginal) && File.Exists(mobileAppJSFileOriginal))
                {
                    File.Copy(mobileAppJSonFileOriginal, mobileAppJSonFileTarget, true);
                    File.Copy(mobileAppJSFileOriginal, mobileAppJSFileTarget, true);
                }
                else
                {
                    Logger.LogError("Exam package cannot be created: " + mobileAppJSonFileOriginal + " and " + mobileAppJSFileOriginal + " files cannot be found.");
                    return false;
                }

                foreach (Event eventItem in events)
                {
                    DirectoryCopy(Path.Combine(ContentConstants.REPO_PATH, "EVENTS", eventItem.Id), Path.Combine(outputDirectory, "RICHBOOKEXPORT", "EVENTS", eventItem.Id), true);
                }

                foreach (Widget widget in widgets)
                {
                    DirectoryCopy(Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", widget.Id), Path.Combine(outputDirectory, "RICHBOOKEXPORT", "WIDGETS", widget.Id), true);
                }

                // Written at the package root, outside RICHBOOKEXPORT, so it stays apart from the
                // content layout.
                File.WriteAllText(Path.Combine(outputDirectory, "exam.metadata"), examMetaData);

                // Zips outputDirectory, including the metadata file, into tempZipPath.
                ZipUtil.CreateZipFromDirectory(outputDirectory, tempZipPath);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("Exam package cannot be created: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Follows the same steps as CreateExamPackage; only the metadata file name,
        /// workplan.metadata, and the log texts differ.
        /// </summary>
        public static bool CreateWorkPlanPackage(string packageId, string pageId, string tempZipPath, string workPlanMetaData)
        {
            try
            {
                string pageFolder = Path.Combine(ContentConstants.REPO_PATH, "PAGES", pageId);
                string outputDirectory = Path.Combine(Path.GetTempPath(), packageId);
                string mobileAppJSonFileOriginal = Path.Combine(pageFolder, "mobileapp.json");
                string mobileAppJSFileOriginal = Path.Combine(pageFolder, "mobileapp.js");
                string mobileAppJSonFileTarget = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.json");
                string mobileAppJSFileTarget = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.js");
                // As for exams, the package content follows the database links of the page, not a
                // scan of the repository.
                List<Event> events = GetEventsOfPage(pageId);
                List<Widget> widgets = GetWidgetsOfPage(pageId);
                Directory.CreateDirectory(Path.Combine(outputDirectory, "RICHBOOKEXPORT"));
                DirectoryCopy(pageFolder, Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", pageId), true);
                if (File.Exists(mobileAppJSonFileOriginal) && File.Exists(mobileAppJSFileOriginal))
                {
                    File.Copy(mobileAppJSonFileOriginal, mobileAppJSonFileTarget, true);
                    File.Copy(mobileAppJSFileOriginal, mobileAppJSFileTarget, true);
                }
                else
                {
                    Logger.LogError("WorkPlan package cannot be created: " + mobileAppJSonFileOriginal + " and " + mobileAppJSFileOriginal + " files cannot be found.");
                    return false;
                }

                foreach (Event eventItem in events)
                {
                    DirectoryCopy(Path.Combine(ContentConstants.REPO_PATH, "EVENTS", eventItem.Id), Path.Combine(outputDirectory, "RICHBOOKEXPORT", "EVENTS", eventItem.Id), true);
                }

                foreach (Widget widget in widgets)
                {
                    DirectoryCopy(Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", widget.Id), Path.Combine(outputDirectory, "RICHBOOKEXPORT", "WIDGETS", widget.Id), true);
                }

                File.WriteAllText(Path.Combine(outputDirectory, "workplan.metadata"), workPlanMetaData);

                ZipUtil.CreateZipFromDirectory(outputDirectory, tempZipPath);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("WorkPlan package cannot be created: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Re-keys an unpacked package from originalPageId to newPageId inside outputDirectory.
        /// Every occurrence of the old id in the root mobileapp files and in the page's .json, .js
        /// and .html is replaced, the page files are renamed, and the page folder is moved. For
        /// example, ids abc to xyz turn PAGES/abc/abc.html into PAGES/xyz/xyz.html, with each abc
        /// in its text replaced by xyz. Any error is logged and returns false, possibly with some
        /// files already rewritten.
        /// </summary>
        public static bool RenameExamPackageId(string outputDirectory, string originalPageId, string newPageId)
        {
            try
            {
                string mobileAppJSonFileOriginal = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, "mobileapp.json");
                string mobileAppJSFileOriginal = Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, "mobileapp.js");

                // Removes the page-level mobileapp copies that the folder copy in
                // CreateExamPackage brought along, but only when both exist; the root copies stay
                // and are rewritten below.
                if (File.Exists(mobileAppJSonFileOriginal) && File.Exists(mobileAppJSFileOriginal))
                {
                    File.Delete(mobileAppJSonFileOriginal);
                    File.Delete(mobileAppJSFileOriginal);
                }

                // These five reads need all five files to exist; a missing one throws and the
                // method returns false.
                string mobileAppJson = File.ReadAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.json"));
                string mobileAppJs = File.ReadAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.js"));
                string pageJson = File.ReadAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".json"));
                string pageJs = File.ReadAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".js"));
                string pageHtml = File.ReadAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".html"));

                // Plain text replacement, so the old id is replaced wherever it occurs, including
                // inside longer strings.
                mobileAppJson = mobileAppJson.Replace(originalPageId, newPageId);
                mobileAppJs = mobileAppJs.Replace(originalPageId, newPageId);
                pageJson = pageJson.Replace(originalPageId, newPageId);
                pageJs = pageJs.Replace(originalPageId, newPageId);
                pageHtml = pageHtml.Replace(originalPageId, newPageId);

                File.WriteAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.json"), mobileAppJson);
                File.WriteAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "mobileapp.js"), mobileAppJs);
                // The new-named files are written into the old folder first and the old-named ones
                // deleted, and then the whole folder is moved in one step.
                File.WriteAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, newPageId + ".json"), pageJson);
                File.WriteAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, newPageId + ".js"), pageJs);
                File.WriteAllText(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, newPageId + ".html"), pageHtml);

                File.Delete(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".json"));
                File.Delete(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".js"));
                File.Delete(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId, originalPageId + ".html"));

                Directory.Move(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId), Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", newPageId));

                // After a successful Move the source folder is gone, so this delete runs only if
                // it still exists.
                if (Directory.Exists(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId)))
                {
                    Directory.Delete(Path.Combine(outputDirectory, "RICHBOOKEXPORT", "PAGES", originalPageId), true);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Edits a single object's widgetinfo.json. The first subfolder of WIDGETS/&lt;loId&gt; is
        /// taken as its version, and every "start.htm" in the file text becomes "dataLevel.html".
        /// WIDGETS/&lt;loId&gt; needs at least one subfolder; with none, latestVersion is null and
        /// Substring throws.
        /// </summary>
        public static void RenameSingleObjectInfo(string loId)
        {
            string latestVersion = Directory.GetDirectories(Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", loId)).FirstOrDefault();
            // Keeps the folder name after the last backslash; for example, ...\WIDGETS\abc\2 gives
            // "2".
            string latestVersionNumber = latestVersion.Substring(latestVersion.LastIndexOf("\\") + 1);
            var jsonStr = File.ReadAllText(Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", loId, latestVersionNumber, "widgetinfo.json"));
            jsonStr = jsonStr.Replace("start.htm", "dataLevel.html");
            File.WriteAllText(Path.Combine(ContentConstants.REPO_PATH, "WIDGETS", loId, latestVersionNumber, "widgetinfo.json"), jsonStr);
        }

        public static string GetContentVersion()
        {
            Assembly currentAssem = Assembly.GetExecutingAssembly();
            AssemblyName currentAssemName = currentAssem.GetName();
            Version ver = currentAssemName.Version;
            return ver.Major + "." + ver.Minor + "." + ver.Build + "." + ver.Revision;
        }

        /// <summary>
        /// Parses entries separated by '|' into a map from each entry's first comma field to its
        /// second and third fields. For example, "a,b,c|d,e,f|" gives a to [b,c] and d to [e,f].
        /// Empty entries, such as the one after a trailing '|', are skipped, and a repeated key
        /// keeps its last entry. An entry with fewer than three fields throws
        /// IndexOutOfRangeException, and fields after the third are ignored.
        /// </summary>
        public static Dictionary<string, string[]> ConvertHeadStringToMap(string headString)
        {
            Dictionary<string, string[]> HeadMap = new Dictionary<string, string[]>();
            string[] HeadItemArray = headString.Split(new char[] { '|' });
            foreach (string HeadItem in HeadItemArray)
            {
                if (!String.IsNullOrEmpty(HeadItem))
                {
                    string[] keyvalue = HeadItem.Split(new char[] { ',' });
                    HeadMap[keyvalue[0]] = new string[2] { keyvalue[1], keyvalue[2] };
                }

            }
            return HeadMap;
        }
    }
}
