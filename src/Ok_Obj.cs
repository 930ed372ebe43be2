/*
 * Loads a session XML string into typed objects and can write those objects back out as a new XML
 * file. Plan.Get parses the text, then calls the static Get of each OBase class in a fixed order:
 * session, kit, lines_library, screen, and then line, player, text and equipment for each screen.
 * It registers every result in allObj under its _myid, and it also files kits and line libraries
 * in a private lookup under a library key. Get_kit and Get_lines_library resolve a player's or a
 * line's references through that lookup, and Export_Xml walks the same lists to rebuild a nested
 * document. Get must finish before the lookups or the export are used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
/// <summary>
/// Has no members of its own besides the nested Plan and OBase classes, so callers reach them as
/// Ok_Obj.Plan and Ok_Obj.OBase.
/// </summary>
public class Ok_Obj
{
    /// <summary>
    /// Holds one loaded session. Each call to Get replaces these properties, so an instance
    /// reflects only the latest input. Until Get has run, every list and dictionary here is null,
    /// and Get_kit, Get_lines_library and Export_Xml dereference them without checking.
    /// </summary>
    public class Plan
    {
        /// <summary>
        /// Maps a library key to a shared library object. Kit keys are "kit_" + _kitId + "_" +
        /// _kitTypeId, so kitId 3 with type 7 gives "kit_3_7". Line library keys are
        /// "lines_library_" + _linesLibraryId. Get_kit and Get_lines_library rebuild the same
        /// strings, so both sides must keep one format. A null id part concatenates as empty text,
        /// giving keys such as "kit__7".
        /// </summary>
        Dictionary<string, object> __publicObj { get; set; }
        /// <summary>
        /// Holds every loaded object of every type, keyed by _myid. Dictionary.Add throws on a
        /// repeated key, so two objects that carry the same _myid in the input end the load at the
        /// second one.
        /// </summary>
        public Dictionary<string, object> allObj { get; set; }
        /// <summary>
        /// Comes from the first session element under the root. session.Get substitutes an empty
        /// session when deserialization yields nothing.
        /// </summary>
        public OBase.session session { get; set; }
        /// <summary>
        /// Kits in document order, as kit.Get returns them. Export_Xml writes them back in this
        /// same order.
        /// </summary>
        public List<OBase.kit> kits { get; set; }
        /// <summary>
        /// Holds the lines_library entries read from session/lines_library, not the per-screen line
        /// objects, which live in screenLines.
        /// </summary>
        public List<OBase.lines_library> lines { get; set; }
        /// <summary>
        /// Screens in document order. Their _screenId values key the four screen dictionaries
        /// below, so a screen's objects are found by its id, not by its position in this list.
        /// </summary>
        public List<OBase.screen> screens { get; set; }
        /// <summary>
        /// Get gives every screen an entry here, possibly an empty list, so Export_Xml can index by
        /// _screenId for any screen read in the same Get call.
        /// </summary>
        public Dictionary<string, List<OBase.line>> screenLines { get; set; }
        /// <summary>
        /// Per-screen player lists keyed by _screenId, filled in the same loop as screenLines.
        /// </summary>
        public Dictionary<string, List<OBase.player>> screenPlayers { get; set; }
        /// <summary>
        /// Per-screen text lists keyed by _screenId, filled in the same loop as screenLines.
        /// </summary>
        public Dictionary<string, List<OBase.text>> screenTexts { get; set; }
        /// <summary>
        /// Per-screen equipment lists keyed by _screenId. Export_Xml writes these first inside each
        /// screen node.
        /// </summary>
        public Dictionary<string, List<OBase.equipment>> screenEquipment { get; set; }

        /// <summary>
        /// Parses info and rebuilds all state. Any exception from parsing, deserializing or a
        /// duplicate key is caught and passed to sollavo_Tool.File_Log, not rethrown. The caller
        /// therefore cannot tell a failed load from a good one except by inspecting the properties,
        /// which may be partly filled: allObj holds only what was added before the failure.
        /// </summary>
        public void Get(string info)
        {
            try
            {
                // Both dictionaries are recreated before the early returns, so blank or error
                // input still clears earlier lookups. session, kits, lines, screens and the screen
                // dictionaries keep whatever a previous call set until they are reassigned further
                // down.
                allObj = new Dictionary<string, object>();
                __publicObj = new Dictionary<string, object>();
                string si = info;
                // Empty or whitespace-only text means there is nothing to load. A null info throws
                // NullReferenceException on Trim, which the catch below logs.
                if (si.Trim() == "")
                    return;
                // Input containing "ERROR:" anywhere, not only at the start, is left unparsed.
                // Contains is case-sensitive, so "error:" does not match and goes on to LoadXml.
                if (si.Trim().Contains("ERROR:"))
                    return;
                
                // Rewrites a version 1.1 declaration to 1.0, because System.Xml reads only XML 1.0
                // and LoadXml rejects a 1.1 declaration. The match is exact text with double
                // quotes, so a declaration written with single quotes is left unchanged. Replace
                // also changes the same text anywhere else in the document.
                si = si.Replace(@"version=""1.1""", @"version=""1.0""");
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // input refers to.
                xmldoc.XmlResolver = null;
                // Malformed text throws XmlException here. The catch logs it, and at that point
                // only the two dictionaries have been reset.
                xmldoc.LoadXml(si);
                // Every query below is relative to this element, so paths such as session/screen
                // expect session to be a direct child of the document element.
                System.Xml.XmlElement root = xmldoc.DocumentElement;
                //session
                session = OBase.session.Get(root);
                // The session is registered before anything else, so a kit, screen or other object
                // whose _myid equals the session's would throw on its own Add.
                if (session != null) allObj.Add(session._myid, session);
                //kits
                kits = OBase.kit.Get(root);
                // Each kit goes into both maps. The library key lets Get_kit find it from a
                // player, and _myid registers it with all other objects.
                foreach (OBase.kit k in kits)
                {
                    // Two kits with the same _kitId and _kitTypeId produce the same key, so this
                    // Add throws and ends the load, leaving later kits, lines and screens
                    // unloaded.
                    __publicObj.Add("kit_" + k._kitId + "_" + k._kitTypeId,k);
                    allObj.Add(k._myid, k);
                }
                //lines
                lines = OBase.lines_library.Get(root);
                // Line libraries follow the kit pattern, but their key uses only _linesLibraryId,
                // so two entries with one id end the load through the exception.
                foreach (OBase.lines_library k in lines)
                {
                    __publicObj.Add("lines_library_" + k._linesLibraryId, k);
                    allObj.Add(k._myid, k);
                }
                //screens
                screens = OBase.screen.Get(root);
                // Screens go only into allObj, because nothing looks up a screen by library key.
                foreach (OBase.screen k in screens)
                    allObj.Add(k._myid, k);
                //screens objs
                screenLines = new Dictionary<string, List<OBase.line>>();
                screenPlayers = new Dictionary<string, List<OBase.player>>();
                screenTexts = new Dictionary<string, List<OBase.text>>();
                screenEquipment = new Dictionary<string, List<OBase.equipment>>();
                // Runs four XPath queries for each screen, filtered by that screen's id, in the
                // order line, player, text, equipment. On success this order does not change the
                // result. It only decides which duplicate _myid throws first.
                foreach (OBase.screen k in screens)
                {
                    // Indexer assignment, not Add, so a repeated _screenId replaces the earlier
                    // list instead of throwing. Each query selects under every screen with that
                    // id, so the replacing list holds the same elements read again.
                    screenLines[k._screenId] = OBase.line.Get(root, k._screenId);
                    // Ids that line.Get generates start with "line_" and a fresh GUID, so only ids
                    // supplied in the XML can collide here.
                    foreach (OBase.line k1 in screenLines[k._screenId])
                        allObj.Add(k1._myid, k1);
                    // Players for this screen. Their _kitId and _kitTypeId are not checked against
                    // the kits here; Get_kit resolves them later.
                    screenPlayers[k._screenId] = OBase.player.Get(root, k._screenId);
                    foreach (OBase.player k1 in screenPlayers[k._screenId])
                        allObj.Add(k1._myid, k1);
                    // Texts for this screen, registered the same way as the lines.
                    screenTexts[k._screenId] = OBase.text.Get(root, k._screenId);
                    foreach (OBase.text k1 in screenTexts[k._screenId])
                        allObj.Add(k1._myid, k1);
                    // Equipment for this screen. This is the last query, so a duplicate id here
                    // leaves the lines, players and texts of the same screen already registered.
                    screenEquipment[k._screenId] = OBase.equipment.Get(root, k._screenId);
                    foreach (OBase.equipment k1 in screenEquipment[k._screenId])
                        allObj.Add(k1._myid, k1);
                }
            }
            catch(Exception e)
            {
                // Logs the exception instead of rethrowing it, so Get returns normally in every
                // case.
                sollavo_Tool.File_Log(e);
            }
        }
        /// <summary>
        /// Finds the kit a player uses by rebuilding the kit key from the player's _kitId and
        /// _kitTypeId; kitId 3 and kitTypeId 7 look up "kit_3_7". When no kit has that pair, it
        /// returns a new, empty kit whose fields are all null rather than returning null. Get must
        /// have run first, since __publicObj is null before that.
        /// </summary>
        public OBase.kit Get_kit(OBase.player _player)
        {
            string kk = "kit_" + _player._kitId + "_" + _player._kitTypeId;
            // This default is the result whenever the key is absent, including a player whose kit
            // ids are null.
            OBase.kit re = new OBase.kit();
            // Checking ContainsKey before indexing keeps a missing key from throwing
            // KeyNotFoundException.
            if (__publicObj.ContainsKey(kk))
                re = (OBase.kit)__publicObj[kk];
            return re;
        }
        /// <summary>
        /// Resolves a line's style entry from its _linesLibraryId; id 5 looks up "lines_library_5".
        /// As with Get_kit, a missing entry yields a new, empty lines_library instead of null.
        /// </summary>
        public OBase.lines_library Get_lines_library(OBase.line okLine)
        {
            string kk = "lines_library_" + okLine._linesLibraryId;
            OBase.lines_library re = new OBase.lines_library();
            // The cast holds because only lines_library objects are stored under keys with this
            // prefix.
            if (__publicObj.ContainsKey(kk))
                re = (OBase.lines_library)__publicObj[kk];
            return re;
        }
        /// <summary>
        /// Serializes the loaded objects into one nested document and saves it. It returns true
        /// whenever it completes, and any exception from serializing, parsing or saving reaches the
        /// caller because nothing here catches it. It needs a prior successful Get: kits, lines and
        /// screens are iterated directly and throw NullReferenceException when null.
        /// </summary>
        public bool Export_Xml()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Writes the declaration as version 1.0, utf-8 and standalone yes, whatever version
            // the input declared.
            System.Xml.XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "utf-8", "yes");
            doc.AppendChild(decl);

            // Root element of the output. The session node goes under it, and all other nodes go
            // under the session node.
            System.Xml.XmlNode nodeRoot = doc.CreateElement("session_data");

            //session
            string sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(session);
            // The session node becomes the parent of the kits, line libraries and screens,
            // mirroring the paths Get reads (session/kit, session/lines_library, session/screen)
            // below a session_data root.
            System.Xml.XmlNode nodeSession = __get_xmlNode(sinfo, doc);
            //kits
            foreach (OBase.kit k in kits)
            {
                // Each kit is converted to an XML string and then turned into a node of this
                // document by __get_xmlNode.
                sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k);
                nodeSession.AppendChild(__get_xmlNode(sinfo, doc));
            }
            //lines_library
            foreach (OBase.lines_library k in lines)
            {
                // Line libraries come after all kits, in the order held in lines.
                sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k);
                nodeSession.AppendChild(__get_xmlNode(sinfo, doc));
            }
            //screen
            foreach (OBase.screen k in screens)
            {
                sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k);
                // The screen node collects its children before it is appended to the session node.
                System.Xml.XmlNode nodeScreen = __get_xmlNode(sinfo, doc);
                //equipment
                foreach (OBase.equipment k1 in screenEquipment[k._screenId])
                {
                    // Children are written in the order equipment, line, player, text, which
                    // differs from the order Get reads them. Get selects each kind by element
                    // name, so the order inside a screen does not affect its queries.
                    sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k1);
                    nodeScreen.AppendChild(__get_xmlNode(sinfo, doc));
                }
                //line
                foreach (OBase.line k1 in screenLines[k._screenId])
                {
                    // Lines for this screen, looked up by _screenId in the dictionary that Get
                    // filled.
                    sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k1);
                    nodeScreen.AppendChild(__get_xmlNode(sinfo, doc));
                }
                //player
                foreach (OBase.player k1 in screenPlayers[k._screenId])
                {
                    // Players for this screen. Their kits are not inlined; kits appear once under
                    // the session node.
                    sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k1);
                    nodeScreen.AppendChild(__get_xmlNode(sinfo, doc));
                }
                //text
                foreach (OBase.text k1 in screenTexts[k._screenId])
                {
                    // Texts for this screen come last.
                    sinfo = Galdalin.Util.sollavo_Debug.GetObjXml(k1);
                    nodeScreen.AppendChild(__get_xmlNode(sinfo, doc));
                }
                nodeSession.AppendChild(nodeScreen);
            }

            // The root is attached only after the whole tree is built. The declaration was
            // appended first so that it precedes the single root element.
            nodeRoot.AppendChild(nodeSession);
            doc.AppendChild(nodeRoot);
            // Saves to a file named xml_content.xml in a folder named Session/_ plus a 14-digit
            // local timestamp from DateTime.Now, running from year to second. The folder path
            // comes from sollavo_Tool.Get_DirPath and is joined directly with the file name. Two
            // exports within the same second use the same path, and XmlDocument.Save overwrites
            // the earlier file.
            doc.Save(sollavo_Tool.Get_DirPath("Session/_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "/") + "xml_content.xml");
            return true;
        }
        /// <summary>
        /// Turns one object's serialized XML string into a node owned by the output document. It
        /// parses the string into a separate document and takes the first child of that document's
        /// root element, not the root itself. It deep-copies that child with ImportNode, then
        /// removes a direct child element named _myid so the ids used for allObj are left out of
        /// the output. A malformed string throws XmlException to Export_Xml's caller.
        /// </summary>
        System.Xml.XmlNode __get_xmlNode(string xmlInfo, System.Xml.XmlDocument xmlMainDocument)
        {
            System.Xml.XmlDocument docObj = new System.Xml.XmlDocument();
            // Each string gets its own throwaway document, because it is a complete XML text of
            // its own.
            docObj.LoadXml(xmlInfo);
            // ImportNode is needed because XmlDocument refuses to append a node created by another
            // document. With deep true, attributes and all descendants are copied. If the root has
            // no children, FirstChild is null and ImportNode throws.
            System.Xml.XmlNode nodeS = xmlMainDocument.ImportNode(docObj.DocumentElement.FirstChild, true);
            // The relative path finds only a _myid element directly under the node, and only the
            // first one. Attributes named _myid are not matched.
            System.Xml.XmlNode nodeId = nodeS.SelectSingleNode("_myid");
            if (nodeId != null)
                nodeS.RemoveChild(nodeId);
            return nodeS;
        }
    }

    /// <summary>
    /// Groups the string-only data classes. Each class pairs private backing fields marked
    /// DebuggerBrowsable(Never), which hides them in debugger variable windows so only the public
    /// properties show, with a static Get that selects elements by XPath and hands each to the
    /// shared Deserialize helper. That Get also gives each object without a _myid a type prefix
    /// plus a new GUID. All values stay strings; nothing here converts them to numbers or booleans.
    /// </summary>
    public class OBase
    {
        ///<summary>字幕</summary>
        public class text
        {
            ///<summary>文字内容</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __textContent; public string _textContent { get { return __textContent; } set { __textContent = value; } }
            ///<summary>文字内容(其它语言)</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __textContent2; public string _textContent2 { get { return __textContent2; } set { __textContent2 = value; } }
            ///<summary>文字库</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __textLibraryId; public string _textLibraryId { get { return __textLibraryId; } set { __textLibraryId = value; } }
            ///<summary>样式ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __textStyle; public string _textStyle { get { return __textStyle; } set { __textStyle = value; } }
            ///<summary>对象X坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __x; public string _x { get { return __x; } set { __x = value; } }
            ///<summary>对象Y坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __y; public string _y { get { return __y; } set { __y = value; } }
            ///<summary>对象Z坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __z; public string _z { get { return __z; } set { __z = value; } }
            /// <summary>
            /// Plan uses _myid as the allObj key. An id supplied in the XML is kept; otherwise
            /// text.Get sets "text_" followed by a GUID. Export_Xml strips a _myid element from
            /// each node it writes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static List<OBase.text> Get(System.Xml.XmlElement root, string screenId)
            {
                // The result is never null: a screen with no text elements yields an empty list.
                List<OBase.text> all = new List<OBase.text>();
                // screenId is inserted without quotes, so "12" yields
                // session/screen[_screenId=12]/text, which compares the child's value as a number;
                // "012" therefore also matches 12. A null or empty screenId yields [_screenId=],
                // and SelectNodes throws XPathException.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/screen[_screenId=" + screenId + "]/text");
                // Nodes are visited in document order, which becomes the list order and later the
                // export order.
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // The as cast yields null instead of throwing when the helper returns nothing
                    // or an object of another type, and such nodes are skipped.
                    OBase.text main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.text), nodeMain) as OBase.text;
                    if (main != null)
                    {
                        // Only a null _myid is replaced. An empty string read from the XML is
                        // kept, so several empty ids would collide in allObj.
                        if (main._myid == null)
                            main._myid = "text_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>player</summary>
        public  class player
        {
            /// <summary>
            /// Generated ids for players start with "player_"; the rest of the id works as
            /// described for text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            ///<summary>动画对象ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animObjectId; public string _animObjectId { get { return __animObjectId; } set { __animObjectId = value; } }
            ///<summary>动画关键帧出现时间</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animTimeFrom; public string _animTimeFrom { get { return __animTimeFrom; } set { __animTimeFrom = value; } }
            ///<summary>动画关键帧消失时间</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animTimeTo; public string _animTimeTo { get { return __animTimeTo; } set { __animTimeTo = value; } }
            ///<summary>动画是否显示</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animObjectVisibility; public string _animObjectVisibility { get { return __animObjectVisibility; } set { __animObjectVisibility = value; } }
            ///<summary>配饰</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __accessories; public string _accessories { get { return __accessories; } set { __accessories = value; } }
            ///<summary>短裤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __bottomColor; public string _bottomColor { get { return __bottomColor; } set { __bottomColor = value; } }
            ///<summary>水平翻转</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __flipH; public string _flipH { get { return __flipH; } set { __flipH = value; } }
            /// <summary>
            /// Held as a string like every field. kit has a matching field, but Get_kit returns the
            /// kit without copying its values into the player.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __hairColor; public string _hairColor { get { return __hairColor; } set { __hairColor = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __hairType; public string _hairType { get { return __hairType; } set { __hairType = value; } }
            ///<summary>上衣ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __kitId; public string _kitId { get { return __kitId; } set { __kitId = value; } }
            ///<summary>上衣类型ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __kitTypeId; public string _kitTypeId { get { return __kitTypeId; } set { __kitTypeId = value; } }
            ///<summary>场上球员库ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerLibraryId; public string _playerLibraryId { get { return __playerLibraryId; } set { __playerLibraryId = value; } }
            ///<summary> Y 轴旋转</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __rotationY; public string _rotationY { get { return __rotationY; } set { __rotationY = value; } }
            ///<summary>鞋颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __shoesColor; public string _shoesColor { get { return __shoesColor; } set { __shoesColor = value; } }
            ///<summary>手臂/腿皮肤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skinColor; public string _skinColor { get { return __skinColor; } set { __skinColor = value; } }
            ///<summary>脸部皮肤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skinTexture; public string _skinTexture { get { return __skinTexture; } set { __skinTexture = value; } }
            ///<summary>长袜颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __socksColor; public string _socksColor { get { return __socksColor; } set { __socksColor = value; } }
            ///<summary>上衣 &quot;Hoops&quot; 的颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __stripesColor; public string _stripesColor { get { return __stripesColor; } set { __stripesColor = value; } }
            ///<summary>上衣类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __stripesType; public string _stripesType { get { return __stripesType; } set { __stripesType = value; } }
            ///<summary>球衣号码 ( 如果适用 )</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerNumber; public string _playerNumber { get { return __playerNumber; } set { __playerNumber = value; } }
            ///<summary>球员位置ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerPositionId; public string _playerPositionId { get { return __playerPositionId; } set { __playerPositionId = value; } }
            ///<summary>球队球员ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __teamPlayerId; public string _teamPlayerId { get { return __teamPlayerId; } set { __teamPlayerId = value; } }
            ///<summary>上衣颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __topColor; public string _topColor { get { return __topColor; } set { __topColor = value; } }
            ///<summary>对象透明度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __transparency; public string _transparency { get { return __transparency; } set { __transparency = value; } }
            /// <summary>
            /// Coordinates stay exactly as read. Nothing in this file parses them, so "1.5" and
            /// "1,5" are both kept as given.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __x; public string _x { get { return __x; } set { __x = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __y; public string _y { get { return __y; } set { __y = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __z; public string _z { get { return __z; } set { __z = value; } }

            /// <summary>
            /// Returns the players of every screen whose _screenId matches, following the same
            /// pattern as text.Get. Each player's _kitId and _kitTypeId are resolved to a kit only
            /// later, through Plan.Get_kit.
            /// </summary>
            public static List<OBase.player> Get(System.Xml.XmlElement root, string screenId)
            {
                List<OBase.player> all = new List<OBase.player>();
                // Uses the same unquoted numeric comparison on _screenId as the text query.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/screen[_screenId=" + screenId + "]/player");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Nodes that do not deserialize to a player are dropped, so the list can be
                    // shorter than the node count.
                    OBase.player main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.player), nodeMain) as OBase.player;
                    if (main != null)
                    {
                        // Only a missing id is generated. Two players with the same _myid in the
                        // XML reach allObj and stop the load.
                        if (main._myid == null)
                            main._myid = "player_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>球场线条</summary>
        public class line
        {
            /// <summary>
            /// Kept as a string. This class does nothing to link it to player or equipment objects
            /// that have a field of the same name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animObjectId; public string _animObjectId { get { return __animObjectId; } set { __animObjectId = value; } }
            ///<summary>箭头厚度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __arrowThickness; public string _arrowThickness { get { return __arrowThickness; } set { __arrowThickness = value; } }
            ///<summary>线条颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineColor; public string _lineColor { get { return __lineColor; } set { __lineColor = value; } }
            ///<summary>线条样式</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineStyle; public string _lineStyle { get { return __lineStyle; } set { __lineStyle = value; } }
            ///<summary>线条厚度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineThickness; public string _lineThickness { get { return __lineThickness; } set { __lineThickness = value; } }
            ///<summary>线条类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineType; public string _lineType { get { return __lineType; } set { __lineType = value; } }
            ///<summary>线条库ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __linesLibraryId; public string _linesLibraryId { get { return __linesLibraryId; } set { __linesLibraryId = value; } }
            ///<summary>路径命令</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __pathCommands; public string _pathCommands { get { return __pathCommands; } set { __pathCommands = value; } }
            ///<summary>路径数据</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __pathData; public string _pathData { get { return __pathData; } set { __pathData = value; } }
            ///<summary>使用箭头头部</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __useArrowHead; public string _useArrowHead { get { return __useArrowHead; } set { __useArrowHead = value; } }
            ///<summary>使用手柄</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __useHandles; public string _useHandles { get { return __useHandles; } set { __useHandles = value; } }
            /// <summary>
            /// Generated ids start with "line_". Export_Xml strips this element from the node it
            /// writes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            /// <summary>
            /// Returns the line elements of matching screens. The _linesLibraryId on each result is
            /// resolved later through Plan.Get_lines_library, which returns an empty library when
            /// none matches.
            /// </summary>
            public static List<OBase.line> Get(System.Xml.XmlElement root, string screenId)
            {
                List<OBase.line> all = new List<OBase.line>();
                // The filter is the same unquoted numeric match used for texts and players.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/screen[_screenId=" + screenId + "]/line");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Returns null for nodes that do not convert to a line, and those nodes are
                    // skipped below.
                    OBase.line main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.line), nodeMain) as OBase.line;
                    if (main != null)
                    {
                        // A null _myid gets a "line_" plus GUID id, so each generated id is unique
                        // within the load.
                        if (main._myid == null)
                            main._myid = "line_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>equipment</summary>
        public class equipment
        {
            /// <summary>
            /// Kept as read. As with line and player, nothing here links objects that share this
            /// value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animObjectId; public string _animObjectId { get { return __animObjectId; } set { __animObjectId = value; } }
            ///<summary>动画关键帧出现时间</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animTimeFrom; public string _animTimeFrom { get { return __animTimeFrom; } set { __animTimeFrom = value; } }
            ///<summary>动画关键帧消失时间</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animTimeTo; public string _animTimeTo { get { return __animTimeTo; } set { __animTimeTo = value; } }
            ///<summary>动画是否显示</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animObjectVisibility; public string _animObjectVisibility { get { return __animObjectVisibility; } set { __animObjectVisibility = value; } }
            ///<summary>颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __equipColor; public string _equipColor { get { return __equipColor; } set { __equipColor = value; } }
            ///<summary>对象ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __equipmentLibraryId; public string _equipmentLibraryId { get { return __equipmentLibraryId; } set { __equipmentLibraryId = value; } }
            ///<summary>水平翻转</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __flipH; public string _flipH { get { return __flipH; } set { __flipH = value; } }
            //<summary>仅显示默认点</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __onlyDefaultPitches; public string _onlyDefaultPitches { get { return __onlyDefaultPitches; } set { __onlyDefaultPitches = value; } }
            ///<summary>路径数据</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __pathData; public string _pathData { get { return __pathData; } set { __pathData = value; } }
            ///<summary>对象Y轴旋转</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __rotationY; public string _rotationY { get { return __rotationY; } set { __rotationY = value; } }
            ///<summary>对象透明度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __transparency; public string _transparency { get { return __transparency; } set { __transparency = value; } }
            ///<summary>对象X坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __x; public string _x { get { return __x; } set { __x = value; } }
            ///<summary>对象Y坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __y; public string _y { get { return __y; } set { __y = value; } }
            ///<summary>对象Z坐标</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __z; public string _z { get { return __z; } set { __z = value; } }
            /// <summary>
            /// Generated ids start with "equipment_", following the pattern of the other screen
            /// objects.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static List<OBase.equipment> Get(System.Xml.XmlElement root, string screenId)
            {
                // Equipment is the last of the four per-screen queries that Plan.Get makes for
                // each screen.
                List<OBase.equipment> all = new List<OBase.equipment>();
                // The XPath uses the same unquoted screen-id filter as the other three screen
                // child queries.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/screen[_screenId=" + screenId + "]/equipment");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // A failed conversion returns null rather than throwing here, and the node is
                    // skipped.
                    OBase.equipment main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.equipment), nodeMain) as OBase.equipment;
                    if (main != null)
                    {
                        // Ids are generated only when the XML has none, as in the other classes.
                        if (main._myid == null)
                            main._myid = "equipment_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }

        /// <summary>
        /// Holds screen-level settings and comment text. Its _screenId joins a screen to its line,
        /// player, text and equipment lists in Plan.
        /// </summary>
        public class screen
        {
            ///<summary>是否执行自动播放</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animAutoplay; public string _animAutoplay { get { return __animAutoplay; } set { __animAutoplay = value; } }
              ///<summary>动画ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animId; public string _animId { get { return __animId; } set { __animId = value; } }
              ///<summary>关键帧ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animKeyframeId; public string _animKeyframeId { get { return __animKeyframeId; } set { __animKeyframeId = value; } }
              ///<summary>动画循环播放</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animLoop; public string _animLoop { get { return __animLoop; } set { __animLoop = value; } }
            /// <summary>
            /// Kept as text; no timing is computed from it in this file.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animKeyframeDuration; public string _animKeyframeDuration { get { return __animKeyframeDuration; } set { __animKeyframeDuration = value; } }
            /// <summary>
            /// Camera values are stored unparsed, like every other field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraFOV; public string _cameraFOV { get { return __cameraFOV; } set { __cameraFOV = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraPanAngle; public string _cameraPanAngle { get { return __cameraPanAngle; } set { __cameraPanAngle = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraTarget; public string _cameraTarget { get { return __cameraTarget; } set { __cameraTarget = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraTiltAngle; public string _cameraTiltAngle { get { return __cameraTiltAngle; } set { __cameraTiltAngle = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraType; public string _cameraType { get { return __cameraType; } set { __cameraType = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __cameraZoom; public string _cameraZoom { get { return __cameraZoom; } set { __cameraZoom = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __dbTransitionId; public string _dbTransitionId { get { return __dbTransitionId; } set { __dbTransitionId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __globalObjScale; public string _globalObjScale { get { return __globalObjScale; } set { __globalObjScale = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __globalRotationY; public string _globalRotationY { get { return __globalRotationY; } set { __globalRotationY = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __pitchFloorId; public string _pitchFloorId { get { return __pitchFloorId; } set { __pitchFloorId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __pitchMarksId; public string _pitchMarksId { get { return __pitchMarksId; } set { __pitchMarksId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenCategoryId; public string _screenCategoryId { get { return __screenCategoryId; } set { __screenCategoryId = value; } }
              /// <summary>
              /// Initialized to "" so the getter's Replace calls work on a screen that was never
              /// given comments. A null assigned through the setter makes the getter throw
              /// NullReferenceException.
              /// </summary>
              string __screenComments = "";
            /// <summary>
            /// The getter decodes on every read and the setter stores raw text, so reading and then
            /// writing back changes the stored value: "&lt;p&gt;A &amp;amp; B&lt;/p&gt;" reads as
            /// "\nA &amp; B". The replacements run in the order &amp;amp;, &lt;p&gt;, &lt;/p&gt;,
            /// so "&amp;amp;lt;" becomes "&amp;lt;", not "&lt;". No other entities are decoded.
            /// </summary>
            public string _screenComments { get { string info = __screenComments; info = info.Replace("&amp;", "&"); info = info.Replace("<p>", "\n"); info = info.Replace("</p>", ""); return info; } set { __screenComments = value; } }
            /// <summary>
            /// Keys the Plan screen dictionaries and is placed, unquoted, into each per-screen
            /// XPath filter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenId; public string _screenId { get { return __screenId; } set { __screenId = value; } }
            /// <summary>
            /// Kept as text. Plan keeps screens in document order and does not sort by this value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenSortOrder; public string _screenSortOrder { get { return __screenSortOrder; } set { __screenSortOrder = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenTitle; public string _screenTitle { get { return __screenTitle; } set { __screenTitle = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenType; public string _screenType { get { return __screenType; } set { __screenType = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsPhysical; public string _skillsPhysical { get { return __skillsPhysical; } set { __skillsPhysical = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsPhysicalComment; public string _skillsPhysicalComment { get { return __skillsPhysicalComment; } set { __skillsPhysicalComment = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsPsychological; public string _skillsPsychological { get { return __skillsPsychological; } set { __skillsPsychological = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsPsychologicalComment; public string _skillsPsychologicalComment { get { return __skillsPsychologicalComment; } set { __skillsPsychologicalComment = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsSocial; public string _skillsSocial { get { return __skillsSocial; } set { __skillsSocial = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsSocialComment; public string _skillsSocialComment { get { return __skillsSocialComment; } set { __skillsSocialComment = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsTactical; public string _skillsTactical { get { return __skillsTactical; } set { __skillsTactical = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsTacticalComment; public string _skillsTacticalComment { get { return __skillsTacticalComment; } set { __skillsTacticalComment = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsTechnical; public string _skillsTechnical { get { return __skillsTechnical; } set { __skillsTechnical = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skillsTechnicalComment; public string _skillsTechnicalComment { get { return __skillsTechnicalComment; } set { __skillsTechnicalComment = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __timeSpent; public string _timeSpent { get { return __timeSpent; } set { __timeSpent = value; } }
            /// <summary>
            /// Generated ids start with "screen_". Only allObj uses it; the screen dictionaries use
            /// _screenId instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __userImageExists; public string _userImageExists { get { return __userImageExists; } set { __userImageExists = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __userImageLocation; public string _userImageLocation { get { return __userImageLocation; } set { __userImageLocation = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __screenChangedFlag; public string _screenChangedFlag { get { return __screenChangedFlag; } set { __screenChangedFlag = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static List<OBase.screen> Get(System.Xml.XmlElement root)
            {
                // Selects every session/screen under the root with no filter, so screens with the
                // same _screenId are all returned.
                List<OBase.screen> all = new List<OBase.screen>();
                // Screens outside the first-level session element are not seen.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/screen");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Nodes that do not convert to a screen are dropped, and their children are
                    // then never queried, because Plan loops over this list.
                    OBase.screen main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.screen), nodeMain) as OBase.screen;
                    if (main != null)
                    {
                        // Only null ids are replaced, matching the other classes.
                        if (main._myid == null)
                            main._myid = "screen_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>lines</summary>
        public class lines_library
        {
            /// <summary>
            /// The generated prefix "lines_library_" matches the prefix of Plan's library key, but
            /// the two live in different dictionaries (allObj and __publicObj), so they never meet.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            ///<summary>箭头厚度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __arrowThickness; public string _arrowThickness { get { return __arrowThickness; } set { __arrowThickness = value; } }
            ///<summary>线条颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineColor; public string _lineColor { get { return __lineColor; } set { __lineColor = value; } }
            ///<summary>线条样式</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineStyle; public string _lineStyle { get { return __lineStyle; } set { __lineStyle = value; } }
            ///<summary>线条厚度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineThickness; public string _lineThickness { get { return __lineThickness; } set { __lineThickness = value; } }
            ///<summary>线条类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lineType; public string _lineType { get { return __lineType; } set { __lineType = value; } }
            ///<summary>线条库ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __linesLibraryId; public string _linesLibraryId { get { return __linesLibraryId; } set { __linesLibraryId = value; } }
            ///<summary>使用箭头头部</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __useArrowHead; public string _useArrowHead { get { return __useArrowHead; } set { __useArrowHead = value; } }
            ///<summary>使用手柄</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __useHandles; public string _useHandles { get { return __useHandles; } set { __useHandles = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static List<OBase.lines_library> Get(System.Xml.XmlElement root)
            {
                // Collects every session/lines_library element; the result is an empty list when
                // there are none.
                List<OBase.lines_library> all = new List<OBase.lines_library>();
                // Not tied to any screen, so no id filter is needed.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/lines_library");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Deserialize is applied per node, and a null result skips the node.
                    OBase.lines_library main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.lines_library), nodeMain) as OBase.lines_library;
                    if (main != null)
                    {
                        // A "lines_library_" plus GUID id is added only when none was read.
                        if (main._myid == null)
                            main._myid = "lines_library_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }

        ///<summary>服装</summary>
        public class kit
        {
            /// <summary>
            /// Generated ids begin "kit_", the same prefix as Plan's kit keys, but those keys live
            /// in __publicObj, not allObj, so a GUID id never collides with a key.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            ///<summary>短裤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __bottomColor; public string _bottomColor { get { return __bottomColor; } set { __bottomColor = value; } }
            ///<summary>发型颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __hairColor; public string _hairColor { get { return __hairColor; } set { __hairColor = value; } }
            ///<summary>发型类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __hairType; public string _hairType { get { return __hairType; } set { __hairType = value; } }
            ///<summary>服装库ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __kitId; public string _kitId { get { return __kitId; } set { __kitId = value; } }
            ///<summary>服装类型ID</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __kitTypeId; public string _kitTypeId { get { return __kitTypeId; } set { __kitTypeId = value; } }
           ///<summary>鞋颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __shoesColor; public string _shoesColor { get { return __shoesColor; } set { __shoesColor = value; } }
            ///<summary>手臂/腿皮肤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skinColor; public string _skinColor { get { return __skinColor; } set { __skinColor = value; } }
            ///<summary>脸部皮肤颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __skinTexture; public string _skinTexture { get { return __skinTexture; } set { __skinTexture = value; } }
            ///<summary>长袜颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __socksColor; public string _socksColor { get { return __socksColor; } set { __socksColor = value; } }
            ///<summary>上衣 &quot;Hoops&quot; 的颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __stripesColor; public string _stripesColor { get { return __stripesColor; } set { __stripesColor = value; } }
			///<summary>上衣类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __stripesType; public string _stripesType { get { return __stripesType; } set { __stripesType = value; } }
            ///<summary>上衣颜色</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __topColor; public string _topColor { get { return __topColor; } set { __topColor = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static List<OBase.kit> Get(System.Xml.XmlElement root)
            {
                // Reads every session/kit element in document order; an empty list means Get_kit
                // always returns empty kits.
                List<OBase.kit> all = new List<OBase.kit>();
                // Kits are global to the session, not per screen.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("session/kit");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Nodes that do not convert to a kit are skipped, so a player pointing at such
                    // a kit gets an empty kit from Get_kit.
                    OBase.kit main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.kit), nodeMain) as OBase.kit;
                    if (main != null)
                    {
                        // An id is generated only when _myid is null.
                        if (main._myid == null)
                            main._myid = "kit_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>全局</summary>
        public class session
        {
            ///<summary>是否允许使用动画</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animEnable; public string _animEnable { get { return __animEnable; } set { __animEnable = value; } }
            ///<summary>最大关键帧数</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __animMaxKeyframes; public string _animMaxKeyframes { get { return __animMaxKeyframes; } set { __animMaxKeyframes = value; } }
            ///<summary>整体水平翻转</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __globalFlipH; public string _globalFlipH { get { return __globalFlipH; } set { __globalFlipH = value; } }
            ///<summary>界面版本</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __globalSspToolVersion; public string _globalSspToolVersion { get { return __globalSspToolVersion; } set { __globalSspToolVersion = value; } }
            ///<summary>interface base url</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __interfaceBaseUrl; public string _interfaceBaseUrl { get { return __interfaceBaseUrl; } set { __interfaceBaseUrl = value; } }
            ///<summary>语言代码</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __interfaceLanguageCode; public string _interfaceLanguageCode { get { return __interfaceLanguageCode; } set { __interfaceLanguageCode = value; } }
            ///<summary>item base url</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __itemBaseUrl; public string _itemBaseUrl { get { return __itemBaseUrl; } set { __itemBaseUrl = value; } }
            ///<summary>比分-对方球队</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __matchScoreOpposition; public string _matchScoreOpposition { get { return __matchScoreOpposition; } set { __matchScoreOpposition = value; } }
            ///<summary>比分-我们球队</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __matchScoreUs; public string _matchScoreUs { get { return __matchScoreUs; } set { __matchScoreUs = value; } }
            ///<summary>屏幕最大数</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __maxScreens; public string _maxScreens { get { return __maxScreens; } set { __maxScreens = value; } }
            ///<summary>运动分类</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionCategoryId; public string _sessionCategoryId { get { return __sessionCategoryId; } set { __sessionCategoryId = value; } }
            ///<summary>难度</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionDifficultyLevelId; public string _sessionDifficultyLevelId { get { return __sessionDifficultyLevelId; } set { __sessionDifficultyLevelId = value; } }
            ///<summary>语言代码</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionLanguageCode; public string _sessionLanguageCode { get { return __sessionLanguageCode; } set { __sessionLanguageCode = value; } }
            ///<summary>概述</summary>
            string __sessionOverallDescription = "";
            /// <summary>
            /// Decodes like screen._screenComments: "&amp;amp;" becomes "&amp;", "&lt;p&gt;"
            /// becomes a newline and "&lt;/p&gt;" is removed on every read, while the setter stores
            /// raw text. The "" initializer keeps an unset value readable.
            /// </summary>
            public string _sessionOverallDescription { get { string info = __sessionOverallDescription; info = info.Replace("&amp;", "&"); info = info.Replace("<p>", "\n"); info = info.Replace("</p>", ""); return info; } set { __sessionOverallDescription = value; } }
            ///<summary>Sport</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionSport; public string _sessionSport { get { return __sessionSport; } set { __sessionSport = value; } }
            ///<summary>开始时间</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionStartTime; public string _sessionStartTime { get { return __sessionStartTime; } set { __sessionStartTime = value; } }
            ///<summary>标题</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionTitle; public string _sessionTitle { get { return __sessionTitle; } set { __sessionTitle = value; } }
            ///<summary>类型</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionType; public string _sessionType { get { return __sessionType; } set { __sessionType = value; } }
            ///<summary>是否使用技能水平</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionUseSkillLevel; public string _sessionUseSkillLevel { get { return __sessionUseSkillLevel; } set { __sessionUseSkillLevel = value; } }
            ///<summary>对方球队</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __teamNameOpposition; public string _teamNameOpposition { get { return __teamNameOpposition; } set { __teamNameOpposition = value; } }
            ///<summary>我方球队</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __teamNameOurs; public string _teamNameOurs { get { return __teamNameOurs; } set { __teamNameOurs = value; } }
            ///<summary>User Image 基础地址</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __userImageBase; public string _userImageBase { get { return __userImageBase; } set { __userImageBase = value; } }
            /// <summary>
            /// Generated ids start with "session_". Plan.Get adds the session to allObj before all
            /// other objects.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __xmlMySessionsRedirect; public string _xmlMySessionsRedirect { get { return __xmlMySessionsRedirect; } set { __xmlMySessionsRedirect = value; } }
            ///<summary>接收XML的URL</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __xmlReceiveBase; public string _xmlReceiveBase { get { return __xmlReceiveBase; } set { __xmlReceiveBase = value; } }
            ///<summary>客户端浏览器语言</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientBrowserLanguage; public string _clientBrowserLanguage { get { return __clientBrowserLanguage; } set { __clientBrowserLanguage = value; } }
            ///<summary>客户端Flash 播放器版本</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientFlashVersion; public string _clientFlashVersion { get { return __clientFlashVersion; } set { __clientFlashVersion = value; } }
            ///<summary>客户端操作系统</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientOS; public string _clientOS { get { return __clientOS; } set { __clientOS = value; } }
            ///<summary>播放器类型(例如:Shockfalsh,Swift)</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientPlayerType; public string _clientPlayerType { get { return __clientPlayerType; } set { __clientPlayerType = value; } }
            ///<summary>客户端RAM</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientRAM; public string _clientRAM { get { return __clientRAM; } set { __clientRAM = value; } }
            ///<summary>客户端窗口大小(nnnnxnnn)</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __clientScreen; public string _clientScreen { get { return __clientScreen; } set { __clientScreen = value; } }
            ///<summary>技能等级</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionSkillLevelId; public string _sessionSkillLevelId { get { return __sessionSkillLevelId; } set { __sessionSkillLevelId = value; } }
            /// <summary>
            /// Held as a plain string like every other field of this class.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sessionToken; public string _sessionToken { get { return __sessionToken; } set { __sessionToken = value; } }
            ///<summary>XML位置</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __xmlSendBase; public string _xmlSendBase { get { return __xmlSendBase; } set { __xmlSendBase = value; } }

            ///<summary>获取所有符合条件的XmlNode</summary>
            public static OBase.session Get(System.Xml.XmlElement root)
            {
                // Only the first session child of root is used. If there is none, SelectSingleNode
                // returns null, and reading OuterXml throws NullReferenceException, which
                // Plan.Get's catch logs.
                System.Xml.XmlNode nodeMain = root.SelectSingleNode("session");
                // This Get passes the element's OuterXml string to Deserialize, while the other
                // classes pass the node itself.
                string info = nodeMain.OuterXml;
                OBase.session main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.session), info) as OBase.session;
                // A failed conversion still yields an empty session, so this method never returns
                // null; only an exception stops it.
                if (main == null)
                    main = new session();
                // The id check runs after the fallback, so even an empty session gets a "session_"
                // id.
                if (main._myid == null)
                    main._myid = "session_" + Guid.NewGuid().ToString();
                return main;
            }
        }
        /// <summary>
        /// Reads pr_team_player elements directly under the given root, not under session. Plan.Get
        /// in this file does not call it.
        /// </summary>
        public class pr_team_player
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __lastTeam; public string _lastTeam { get { return __lastTeam; } set { __lastTeam = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerNumber; public string _playerNumber { get { return __playerNumber; } set { __playerNumber = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerPositionId; public string _playerPositionId { get { return __playerPositionId; } set { __playerPositionId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __poseId; public string _poseId { get { return __poseId; } set { __poseId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __prPlayerId; public string _prPlayerId { get { return __prPlayerId; } set { __prPlayerId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __sortOrder; public string _sortOrder { get { return __sortOrder; } set { __sortOrder = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __squadId; public string _squadId { get { return __squadId; } set { __squadId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __squadMember; public string _squadMember { get { return __squadMember; } set { __squadMember = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            /// <summary>
            /// Follows the shared Get pattern: select nodes, deserialize each, skip nulls and give
            /// missing ids a prefixed GUID.
            /// </summary>
            public static List<OBase.pr_team_player> Get(System.Xml.XmlElement root)
            {
                List<OBase.pr_team_player> all = new List<OBase.pr_team_player>();
                // The path has no session/ prefix, so it matches only direct children of the
                // element passed in as root.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("pr_team_player");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // The as cast returns null for a mismatched result, and that node is left out.
                    OBase.pr_team_player main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.pr_team_player), nodeMain) as OBase.pr_team_player;
                    if (main != null)
                    {
                        // The generated prefix is "pr_team_player_".
                        if (main._myid == null)
                            main._myid = "pr_team_player_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        /// <summary>
        /// Read from root-level pr_squad elements by its own Get; Plan does not load it.
        /// </summary>
        public class pr_squad
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __coachSquad; public string _coachSquad { get { return __coachSquad; } set { __coachSquad = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __squadId; public string _squadId { get { return __squadId; } set { __squadId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __squadName; public string _squadName { get { return __squadName; } set { __squadName = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            /// <summary>
            /// Returns an empty list, never null, when root has no pr_squad children.
            /// </summary>
            public static List<OBase.pr_squad> Get(System.Xml.XmlElement root)
            {
                List<OBase.pr_squad> all = new List<OBase.pr_squad>();
                // Matches direct children only, like the other pr_ queries.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("pr_squad");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    OBase.pr_squad main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.pr_squad), nodeMain) as OBase.pr_squad;
                    if (main != null)
                    {
                        // Ids are generated only when the XML lacks _myid.
                        if (main._myid == null)
                            main._myid = "pr_squad_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        /// <summary>
        /// Read from root-level pr_player elements; _prPlayerId is the field that pr_team_player
        /// also carries.
        /// </summary>
        public class pr_player
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __familyName; public string _familyName { get { return __familyName; } set { __familyName = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __givenName; public string _givenName { get { return __givenName; } set { __givenName = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __prPlayerId; public string _prPlayerId { get { return __prPlayerId; } set { __prPlayerId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            /// <summary>
            /// Follows the same select, deserialize and id pattern as pr_squad.Get.
            /// </summary>
            public static List<OBase.pr_player> Get(System.Xml.XmlElement root)
            {
                List<OBase.pr_player> all = new List<OBase.pr_player>();
                // Direct children of root only; nested pr_player elements are not found.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("pr_player");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    OBase.pr_player main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.pr_player), nodeMain) as OBase.pr_player;
                    if (main != null)
                    {
                        // A missing _myid becomes "pr_player_" plus a GUID.
                        if (main._myid == null)
                            main._myid = "pr_player_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        /// <summary>
        /// Read from root-level pr_activity elements by its own Get.
        /// </summary>
        public class pr_activity
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __activityCode; public string _activityCode { get { return __activityCode; } set { __activityCode = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __activityId; public string _activityId { get { return __activityId; } set { __activityId = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __activityName; public string _activityName { get { return __activityName; } set { __activityName = value; } }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            /// <summary>
            /// Returns the converted pr_activity nodes in document order, skipping those that yield
            /// null.
            /// </summary>
            public static List<OBase.pr_activity> Get(System.Xml.XmlElement root)
            {
                List<OBase.pr_activity> all = new List<OBase.pr_activity>();
                // The relative path finds only pr_activity elements directly under root.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("pr_activity");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    OBase.pr_activity main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.pr_activity), nodeMain) as OBase.pr_activity;
                    if (main != null)
                    {
                        // The generated prefix is "pr_activity_".
                        if (main._myid == null)
                            main._myid = "pr_activity_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
        ///<summary>球员位置</summary>
        public class player_position
        {
            ///<summary>是否门将</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __isGoalkeeper; public string _isGoalkeeper { get { return __isGoalkeeper; } set { __isGoalkeeper = value; } }
            /// <summary>
            /// Kept as text; pr_team_player and player carry a field of the same name, but nothing
            /// in this file joins them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerPositionId; public string _playerPositionId { get { return __playerPositionId; } set { __playerPositionId = value; } }
            ///<summary>球员位置名称</summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __playerPositionName; public string _playerPositionName { get { return __playerPositionName; } set { __playerPositionName = value; } }
            /// <summary>
            /// Generated ids start with "player_position_".
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string __myid; public string _myid { get { return __myid; } set { __myid = value; } }

            /// <summary>
            /// Selects player_position elements directly under root and returns them in document
            /// order, never null.
            /// </summary>
            public static List<OBase.player_position> Get(System.Xml.XmlElement root)
            {
                List<OBase.player_position> all = new List<OBase.player_position>();
                // Like the pr_ queries, this path is not under session.
                System.Xml.XmlNodeList tnodes = root.SelectNodes("player_position");
                foreach (System.Xml.XmlNode nodeMain in tnodes)
                {
                    // Results that are not player_position objects become null and are skipped.
                    OBase.player_position main = Galdalin.Util.sollavo_XmlUtil.Deserialize(typeof(OBase.player_position), nodeMain) as OBase.player_position;
                    if (main != null)
                    {
                        // Only a null _myid is replaced with a generated one.
                        if (main._myid == null)
                            main._myid = "player_position_" + Guid.NewGuid().ToString();
                        all.Add(main);
                    }
                }
                return all;
            }
        }
    }
}
