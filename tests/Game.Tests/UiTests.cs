/*
 * Drives UI components through a fresh World in each test, stepping frames with w.Frames and
 * checking both component state and the globals that Lua callbacks write. Each test builds its
 * GameObjects in code, hands components to Lua as globals, and calls their methods from Lua
 * scripts. ChatList is a shared builder for the two chat-list tests, and Fills reads back the
 * comma-joined log that its Lua row filler keeps.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using Xunit;

public class UiTests {
    [Fact]
    public void J17_Typewriter_types_one_token_a_tick_keeps_colour_tags_whole_and_calls_back_once() {
        using (World w = new World()) {
            // Done counts its calls in the Lua global done, so each assertion on done shows how
            // many times a finished line called back.
            LuaScriptMgr lua = w.Lua("done = 0 function Done() done = done + 1 end");
            Facade.Instance.AddManager<TimerManager>("TimeManager");
            UILabel label = new GameObject("Line").AddComponent<UILabel>();
            Typewriter writer = label.gameObject.AddComponent<Typewriter>();
            writer.StartSpeak("[ff0000]ab[-]c", lua.lua.GetFunction("Done"));
            // After two frames only the first token is shown, and that token is the whole colour
            // tag [ff0000], not its first character.
            w.Frames(2);
            Assert.Equal("[ff0000]", label.text);
            // Thirty more frames reveal a, b, [-] and c, and the callback has run exactly once.
            w.Frames(30);
            Assert.Equal("[ff0000]ab[-]c", label.text);
            Assert.Equal(1.0, lua.lua["done"]);

            // The third argument 1f slows typing: after 15 frames only [ff0000]a shows, where the
            // default pace already showed the whole tag after 2 frames.
            writer.StartSpeak("[ff0000]ab[-]c", lua.lua.GetFunction("Done"), 1f);
            w.Frames(15);
            Assert.Equal("[ff0000]a", label.text);
            // StopPlay shows the full text at once and fires the callback; the second StopPlay and
            // the frames after it add nothing, so done goes from 1 to 2 and no further.
            writer.StopPlay();
            writer.StopPlay();
            Assert.Equal("[ff0000]ab[-]c", label.text);
            w.Frames(30);
            Assert.Equal("[ff0000]ab[-]c", label.text);
            Assert.Equal(2.0, lua.lua["done"]);

            // A line of only spaces ends with an empty label and no callback, leaving done at 2.
            writer.StartSpeak("  ", lua.lua.GetFunction("Done"));
            w.Frames(30);
            Assert.Equal("", label.text);
            Assert.Equal(2.0, lua.lua["done"]);
        }
    }

    [Fact]
    public void J18_long_press_reports_true_after_the_hold_and_false_on_release_but_nothing_for_a_tap() {
        using (World w = new World()) {
            // Held appends tostring(down) and a space on each call, so the log keeps the order of
            // true and false reports.
            LuaScriptMgr lua = w.Lua("log = '' function Held(go, down) log = log .. tostring(down) .. ' ' end");
            GameObject button = new GameObject("Button");
            lua.lua["lp"] = button.AddComponent<LongPressEvent>();
            lua.lua.DoString("lp:AddLongPressEvent(Held) lp._longClickDuration = 0.5");
            button.SendMessage("OnPress", true);
            w.Frames(10);
            // Ten frames are still short of the 0.5 hold, so nothing has been reported yet.
            Assert.Equal("", lua.lua["log"]);
            w.Frames(10);
            button.SendMessage("OnPress", false);
            // By the release after twenty frames both reports are in the log: true for the hold,
            // then false for the release.
            Assert.Equal("true false ", lua.lua["log"]);
            // A five-frame tap leaves the log unchanged, even with 20 frames after it: neither
            // true nor false is reported.
            button.SendMessage("OnPress", true);
            w.Frames(5);
            button.SendMessage("OnPress", false);
            w.Frames(20);
            Assert.Equal("true false ", lua.lua["log"]);
        }
    }

    [Fact]
    public void J19_recycling_list_fills_its_rows_through_Lua_as_the_data_changes() {
        using (World w = new World()) {
            // Fill counts its calls in Rows.n and keeps the last data in Rows.last; Ended counts
            // itemEnd calls in Rows.ended. The assertions read these through dotted keys such as
            // Rows.n.
            LuaScriptMgr lua = w.Lua(@"Rows = {} function Rows.Fill(go, data) Rows.last = data Rows.n = (Rows.n or 0) + 1 end
                function Ended() Rows.ended = (Rows.ended or 0) + 1 end");
            GameObject panel = new GameObject("Panel");
            panel.AddComponent<UIPanel>().height = 300;
            panel.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            GameObject grid = new GameObject("Grid");
            grid.transform.SetParent(panel.transform, false);
            // The grid's only child is a single template row whose WrapContentRow names the Lua
            // table and function that fill it.
            GameObject item = new GameObject("item");
            item.transform.SetParent(grid.transform, false);
            WrapContentRow row = item.AddComponent<WrapContentRow>();
            row.luaFile = "Rows";
            row.luaFunName = "Fill";
            UtilWrapContent wrap = grid.AddComponent<UtilWrapContent>();
            w.Frames(1);
            // One frame later the grid holds 5 rows, all inactive while there is no data.
            Assert.Equal(5, grid.transform.childCount);
            Assert.All(grid.GetComponentsInChildren<WrapContentRow>(true), r => Assert.False(r.gameObject.activeSelf));

            lua.lua["wrap"] = wrap;
            lua.lua["list"] = new List<object> { "r0", "r1", "r2" };
            // The list becomes rx, r0, r1, r2, r3: three given items, r3 appended, and rx inserted
            // at index 0.
            lua.lua.DoString("wrap:SetDataObjs(list, true) wrap:addItem('r3') wrap:insertItem('rx', 0) wrap.itemEnd = Ended");
            w.Frames(1);
            // Five items fill five rows once each, the last fill being r3; row 4 sits at y -400,
            // so rows are spaced 100 apart starting from 0.
            Assert.Equal(5.0, lua.lua["Rows.n"]);
            Assert.Equal("r3", lua.lua["Rows.last"]);
            Assert.Equal(new[] { true, true, true, true, true }, Enumerable.Range(0, 5).Select(i => grid.transform.GetChild(i).gameObject.activeSelf));
            Assert.Equal(-400f, grid.transform.GetChild(4).localPosition.y);

            // Removing rx and r3 leaves three items, which are refilled for a count of 8, and row
            // 3 is switched off.
            lua.lua.DoString("wrap:removeItem('rx', true) wrap:removeItem('r3', false)");
            w.Frames(1);
            Assert.Equal(8.0, lua.lua["Rows.n"]);
            Assert.False(grid.transform.GetChild(3).gameObject.activeSelf);
            // updateing calls itemEnd once and refills the three shown rows, taking the count from
            // 8 to 11; refresh refills them again, from 11 to 14.
            lua.lua.DoString("wrap:updateing()");
            Assert.Equal(1.0, lua.lua["Rows.ended"]);
            Assert.Equal(11.0, lua.lua["Rows.n"]);
            lua.lua.DoString("wrap:refresh()");
            Assert.Equal(14.0, lua.lua["Rows.n"]);
            // A Lua table works as an item: adding it shows row 3, and removing it by the same
            // reference hides that row again.
            lua.lua.DoString("t = {} wrap:addItem(t)");
            w.Frames(1);
            Assert.True(grid.transform.GetChild(3).gameObject.activeSelf);
            lua.lua.DoString("wrap:removeItem(t, true)");
            w.Frames(1);
            Assert.False(grid.transform.GetChild(3).gameObject.activeSelf);

            // Eight items outnumber the five rows, so scrolling has to move and refill rows.
            lua.lua["long"] = Enumerable.Range(0, 8).Select(i => (object)("e" + i)).ToList();
            lua.lua.DoString("wrap:SetDataObjs(long, true) Rows.ended = 0");
            w.Frames(1);
            // At clipOffset -300, row 0 moves to -500 and is filled with e5; itemEnd has not fired
            // yet.
            panel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -300);
            w.Frames(1);
            Assert.Equal(-500f, grid.transform.GetChild(0).localPosition.y);
            Assert.Equal("e5", lua.lua["Rows.last"]);
            Assert.Equal(0.0, lua.lua["Rows.ended"]);
            // At -500, row 2 moves to -700 and holds e7, the last item, so itemEnd fires once.
            panel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -500);
            w.Frames(1);
            Assert.Equal(-700f, grid.transform.GetChild(2).localPosition.y);
            Assert.Equal("e7", lua.lua["Rows.last"]);
            Assert.Equal(1.0, lua.lua["Rows.ended"]);

            // In the horizontal run, a new container holding a copy of the row replaces the grid,
            // and scrolling 300 along x brings item h5 into a row.
            panel.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
            panel.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            GameObject across = new GameObject("Across");
            across.transform.SetParent(panel.transform, false);
            Object.Instantiate(item).transform.SetParent(across.transform, false);
            Object.Destroy(grid);
            wrap = across.AddComponent<UtilWrapContent>();
            w.Frames(1);
            wrap.SetDataObjs(Enumerable.Range(0, 8).Select(i => (object)("h" + i)).ToList());
            w.Frames(1);
            panel.GetComponent<UIPanel>().clipOffset = new Vector2(-300, 0);
            w.Frames(1);
            Assert.Equal("h5", lua.lua["Rows.last"]);
        }
    }

    /// <summary>
    /// Builds a 400 by 300 clipped panel with an empty Content child and an inactive row prefab 100
    /// high, and returns a ChatScrollView wired to them.
    /// </summary>
    static ChatScrollView ChatList(World w, out GameObject content) {
        // The Replace turns the script into ChatRows = {} function ChatRows.Fill..., so the table
        // exists before its function is defined; each fill appends its data to Fills.
        w.Lua("Fills = {} function ChatRows.Fill(go, data) Fills[#Fills + 1] = data end".Replace("function ChatRows", "ChatRows = {} function ChatRows"));
        GameObject panelGo = new GameObject("Panel");
        UIPanel panel = panelGo.AddComponent<UIPanel>();
        panel.clipping = true;
        panel.width = 400;
        panel.height = 300;
        content = new GameObject("Content");
        content.transform.SetParent(panelGo.transform, false);
        GameObject prefab = new GameObject("Row");
        prefab.AddComponent<UIWidget>().height = 100;
        WrapContentRow row = prefab.AddComponent<WrapContentRow>();
        row.luaFile = "ChatRows";
        row.luaFunName = "Fill";
        prefab.SetActive(false);
        GameObject listGo = new GameObject("ChatList");
        // The list object stays inactive until itemPrefab, itemParent and scrollView are set,
        // since Unity runs Awake and OnEnable only once the GameObject becomes active.
        listGo.SetActive(false);
        ChatScrollView list = listGo.AddComponent<ChatScrollView>();
        list.itemPrefab = prefab;
        list.itemParent = content;
        list.scrollView = panelGo.AddComponent<UIScrollView>();
        listGo.SetActive(true);
        return list;
    }

    /// <summary>
    /// Returns the fill log as one comma-joined string, for example m0,m1,m2.
    /// </summary>
    static string Fills() { return (string)LuaScriptMgr.Instance.lua.DoString("return table.concat(Fills, ',')")[0]; }

    [Fact]
    public void J20_chat_list_adds_rows_while_visible_and_recycles_rows_scrolled_out() {
        using (World w = new World()) {
            GameObject content;
            ChatScrollView list = ChatList(w, out content);
            list.itemStartPos = new Vector3(20, 0, 5);
            // With six messages on a panel 300 high and rows 100 high, only m0, m1 and m2 are
            // filled, at y 0, 100 and 200, keeping itemStartPos's x of 20 and z of 5.
            list.InitDataList(new List<object> { "m0", "m1", "m2", "m3", "m4", "m5" }, true);
            w.Frames(5);
            Assert.Equal("m0,m1,m2", Fills());
            Assert.Equal(new[] { 0, 1, 2 }, list.itemsList.Select(i => i.dataIndex));
            Assert.Equal(new[] { new Vector3(20, 0, 5), new Vector3(20, 100, 5), new Vector3(20, 200, 5) }, list.itemsList.Select(i => i.widget.transform.localPosition));

            // Moving the content down by 300 brings the rest into view: all six are filled, yet
            // the rows hold only data 1 to 5 and content has 5 children.
            content.transform.localPosition = new Vector3(0, -300, 0);
            w.Frames(6);
            Assert.Equal("m0,m1,m2,m3,m4,m5", Fills());
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.itemsList.Select(i => i.dataIndex));
            Assert.Equal(5, content.transform.childCount);

            // Rebuilding with two items leaves a single row at index 0, freshly filled with n0.
            list.InitDataList(new List<object> { "n0", "n1" }, true);
            Assert.Equal(new[] { 0 }, list.itemsList.Select(i => i.dataIndex));
            Assert.EndsWith(",n0", Fills());
        }
    }

    [Fact]
    public void Chat_list_without_rebuild_adds_one_row_a_call_and_rebuilds_when_data_is_short() {
        using (World w = new World()) {
            GameObject content;
            ChatScrollView list = ChatList(w, out content);
            // Without rebuild, two calls with the same data leave rows 0 and 1 and the fill log
            // a,a,b.
            list.InitDataList(new List<object> { "a", "b", "c" }, false);
            list.InitDataList(new List<object> { "a", "b", "c" }, false);
            Assert.Equal(new[] { 0, 1 }, list.itemsList.Select(i => i.dataIndex));
            Assert.Equal("a,a,b", Fills());
            // Data shorter than the current rows gives a rebuild down to one row at index 0.
            list.InitDataList(new List<object> { "z" }, false);
            Assert.Equal(new[] { 0 }, list.itemsList.Select(i => i.dataIndex));
        }
    }
}
