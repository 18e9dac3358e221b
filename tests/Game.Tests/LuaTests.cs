/*
 * Runs a Lua script against a World's script manager and checks what it can reach through the
 * wraps. The script reads and sets AppConst members, calls its static getters, names NGUI enum
 * values, and gets error text for a missing constructor, an unknown member and a nil self. C# then
 * calls a Lua function through Util.CallMethod with a ChatMessageObj and checks that the edits
 * land on that same object. A missing function gives null and a log line.
 */
using SimpleFramework;
using UnityEngine;
using Xunit;

public class LuaTests {
    [Fact]
    public void J22_Lua_reaches_AppConst_enums_and_ChatMessageObj_through_the_wraps() {
        using (World w = new World()) {
            AppConst.WebUrl = "http://127.0.0.1:1/";
            // Each pcall is wrapped in select(2, ...) so r keeps the error message rather than the
            // false status.
            LuaScriptMgr lua = w.Lua(@"
                local A = SimpleFramework.AppConst
                r = {}
                r.name = A.AppName
                A.ResUrl = 'http://127.0.0.1:2/'
                r.ro = select(2, pcall(function() A.AppName = 'x' end))
                r.user = A.GetUserPlatformName()
                r.lang = A.GetLanguageTypeValue()
                r.plat = A.GetPlatformName()
                r.pressed = tostring(UIButtonColor.State.Pressed)
                r.outline = tostring(UILabel.Effect.IntToEnum(2))
                r.new = select(2, pcall(SimpleFramework.LongPressEvent.New))
                r.member = select(2, pcall(function() return SimpleFramework.LongPressEvent._longClickDuration end))
                r.nilself = select(2, pcall(SimpleFramework.LongPressEvent.AddLongPressEvent, nil, print))
                Test = {}
                function Test.Edit(o) o.code = 7; o.txtMsg = o.funName .. '!'; return o end");
            Assert.Equal("PelneLor", lua.lua["r.name"]);
            Assert.Equal("http://127.0.0.1:2/", AppConst.ResUrl);
            Assert.Contains("read-only", (string)lua.lua["r.ro"]);
            Assert.Equal("pelnelor", lua.lua["r.user"]);
            // Lua numbers come back to C# as double, so the language value is compared as 0.0.
            Assert.Equal(0.0, lua.lua["r.lang"]);
            Assert.Equal("Android", lua.lua["r.plat"]);
            Assert.Equal("Pressed", lua.lua["r.pressed"]);
            Assert.Equal("Outline", lua.lua["r.outline"]);
            Assert.Contains("does not have a constructor function", (string)lua.lua["r.new"]);
            Assert.Contains("unknown member name _longClickDuration", (string)lua.lua["r.member"]);
            Assert.Contains("nil", (string)lua.lua["r.nilself"]);

            ChatMessageObj msg = new ChatMessageObj("PushTextMsg");
            object[] back = Util.CallMethod("Test", "Edit", msg);
            // Edit returns its argument, so the first result must be the very object passed in.
            Assert.Same(msg, back[0]);
            Assert.Equal(7, msg.code);
            Assert.Equal("PushTextMsg!", msg.txtMsg);
            Assert.Null(Util.CallMethod("Test", "Missing"));
            Assert.True(w.Logged("Test.Missing"));
        }
    }
}
