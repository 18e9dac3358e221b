/*
 * Runs effect and forwarding components in one test World purely by advancing frames, and checks
 * what they leave behind. The results covered are a bobbing pointer, a camera orbit that returns
 * to its start, a timed rotation, fading story sprites, shadow copies made and destroyed, render
 * queues, shader time, field of view and a Lua blink. The Lua script defines the controller tables
 * that ClassRoomCtrl, PKCtrl and RoleCtrl forward to. Every callback appends to the global log
 * string, so the final assertion checks the order of all forwarded calls.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using Xunit;

public class EffectTests {
    /// <summary>
    /// Creates a GameObject at the given world position (the origin by default) and adds T to it.
    /// </summary>
    static T Make<T>(string name, Vector3 at = default(Vector3)) where T : Component {
        GameObject go = new GameObject(name);
        go.transform.position = at;
        return go.AddComponent<T>();
    }

    [Fact]
    public void J21_effects_and_forwarders_run_from_frames_alone() {
        using (World w = new World()) {
            LuaScriptMgr lua = w.Lua(@"log = '' function add(s) log = log .. s .. ' ' end
                ClassRoomCtrl = { InTeachOver = function() add('teach') end, Wake = function() add('wake') end }
                PKCtrl = { n = 0, Update = function() PKCtrl.n = PKCtrl.n + 1 end }
                RoleCtrl = { OnMouseDown = function(go) add('role ' .. tostring(go == role)) end }");

            PointerCtrl pointer = Make<PointerCtrl>("Pointer", new Vector3(0, 1, 0));
            System.Collections.Generic.List<float> ys = new System.Collections.Generic.List<float>();
            // Samples the pointer's height once per frame from a start of 1. The minimum check
            // bounds the dip to about 0.065 below the start.
            for (int i = 0; i < 60; i++) {
                w.Frames(1);
                ys.Add(pointer.transform.position.y);
            }
            Assert.Equal(0.935f, ys[13], 4);
            Assert.Equal(0.995f, ys[27], 4);
            Assert.InRange(ys.Min(), 0.9349f, 0.9351f);

            GameObject center = new GameObject("Center");
            center.transform.position = new Vector3(-144f, 0, 80f);
            PKCameraUlt cam = Make<PKCameraUlt>("Camera", new Vector3(-148.5f, 11.5f, 77.5f));
            cam.obj = center;
            bool sawOrbit = false;
            // Runs frames until isStart and the three stage flags are all clear, capped at 200.
            // bool1 must be seen on the way, and the camera must end exactly at its start
            // position.
            for (int i = 0; i < 200 && (cam.isStart || cam.bool0 || cam.bool1 || cam.bool2); i++) {
                w.Frames(1);
                sawOrbit |= cam.bool1;
            }
            Assert.True(sawOrbit);
            Assert.False(cam.isStart || cam.bool0 || cam.bool1 || cam.bool2);
            Assert.Equal(new Vector3(-148.5f, 11.5f, 77.5f), cam.transform.position);

            RotateAround orbit = Make<RotateAround>("Orbit", new Vector3(1, 0, 0));
            orbit.obj = new GameObject("Origin");
            // Rotates at 90 per second about Origin for one second. From (1,0,0) that is a quarter
            // turn, so x ends near 0. Later frames leave the object where it stopped.
            orbit.time = 1f;
            orbit.speed = 90f;
            w.Frames(31);
            Vector3 stopped = orbit.transform.position;
            Assert.True(orbit.time <= 0);
            Assert.Equal(0f, stopped.x, 1);
            w.Frames(5);
            Assert.Equal(stopped, orbit.transform.position);

            StoryEffect story = Make<StoryEffect>("Story");
            // Children sp_001 to sp_004 each get a UISprite. After 60 frames the first is opaque,
            // the second partly shown and the third still hidden. By 260 frames all four are
            // opaque.
            for (int i = 1; i < 5; i++) {
                GameObject sp = new GameObject("sp_00" + i);
                sp.transform.SetParent(story.transform, false);
                sp.AddComponent<UISprite>();
            }
            UISprite[] sprites = story.GetComponentsInChildren<UISprite>();
            w.Frames(60);
            Assert.True(sprites[0].alpha >= 1f && sprites[1].alpha > 0f && sprites[2].alpha == 0f);
            w.Frames(200);
            Assert.All(sprites, s => Assert.True(s.alpha >= 1f));

            GameObject parent = new GameObject("Stage");
            RoleShadow shadow = Make<RoleShadow>("Role");
            shadow.transform.SetParent(parent.transform, false);
            new GameObject("mesh").transform.SetParent(shadow.transform, false);
            shadow.transform.Find("mesh").gameObject.AddComponent<SkinnedMeshRenderer>();
            // With spacing 2 and maxSize 3, moving one unit per frame for 20 frames leaves the
            // role plus three shadow copies under Stage, and six shadow meshes already destroyed.
            // Five still frames remove the copies and destroy every mesh.
            shadow.spacing = 2;
            shadow.maxSize = 3;
            List<Mesh> meshes = new List<Mesh>();
            for (int i = 0; i < 20; i++) {
                shadow.transform.position = new Vector3(i, 0, 0);
                w.Frames(1);
                meshes.AddRange(parent.GetComponentsInChildren<MeshFilter>().Select(f => f.mesh).Where(m => !meshes.Contains(m)));
            }
            Assert.Equal(1 + 3, parent.transform.childCount);
            Assert.Equal(6, meshes.Count(m => m == null));
            w.Frames(5);
            Assert.Equal(1, parent.transform.childCount);
            Assert.All(meshes, m => Assert.True(m == null));

            Material shared = new Material((Shader)null);
            MeshRenderer mesh = Make<MeshRenderer>("Mesh");
            mesh.sharedMaterials = new[] { shared };
            RenderMeshSystem meshDepth = mesh.gameObject.AddComponent<RenderMeshSystem>();
            meshDepth.Depth = 5;
            w.Frames(1);
            // Depth 5 sets the instance material's queue to 3005, while the shared material stays
            // at 2000.
            Assert.Equal(3005, mesh.materials[0].renderQueue);
            Assert.Equal(2000, shared.renderQueue);
            ParticleSystem ps = Make<ParticleSystem>("Particles");
            ps.gameObject.AddComponent<ParticleSystemRenderer>().sharedMaterial = shared;
            ps.gameObject.AddComponent<RenderParticleSystem>().depth = 2;
            ps.time = 1.5f;
            SetTimeToShader timeToShader = ps.gameObject.AddComponent<SetTimeToShader>();
            w.Frames(1);
            // RenderParticleSystem with depth 2 changes the shared material itself, to 3002.
            Assert.Equal(3002, shared.renderQueue);
            // SetTimeToShader copies the particle system's time of 1.5 into _particleTime.
            Assert.Equal(1.5f, ps.GetComponent<ParticleSystemRenderer>().material.GetFloat("_particleTime"));

            int width = Screen.width, height = Screen.height;
            // Screen size is global, so the values are restored in finally.
            Screen.width = 1024;
            Screen.height = 768;
            try {
                Camera camera = Make<Camera>("Main");
                camera.gameObject.AddComponent<MyCameraAdapter>();
                // Expected FOV is 60 + 60 × (1.775 − 1.3333) = 86.5 for a 1024×768 screen.
                Assert.Equal(60f + 60f * (1.775f - 1024f / 768f), camera.fieldOfView, 3);
            } finally {
                Screen.width = width;
                Screen.height = height;
            }

            BlinkEffect blink = Make<BlinkEffect>("Blink");
            lua.lua["fx"] = blink;
            // With time 0.5 and fadeOutDelay 0.2, the close callback has not run after 14 frames
            // but has after 17. The open callback follows within 30 more.
            lua.lua.DoString("fx.time = 0.5 fx.fadeOutDelay = 0.2 fx:Blink(function() add('closed') end, function() add('opened') end)");
            w.Frames(14);
            Assert.Equal("", lua.lua["log"]);
            w.Frames(3);
            Assert.Equal("closed ", lua.lua["log"]);
            w.Frames(30);
            Assert.Equal("closed opened ", lua.lua["log"]);

            ClassRoomCtrl room = Make<ClassRoomCtrl>("Room");
            room.InTeachOver();
            room.InWake();
            PKCtrl pk = Make<PKCtrl>("PK");
            RoleCtrl role = Make<RoleCtrl>("RoleClick");
            lua.lua["role"] = role.gameObject;
            w.Frames(3);
            role.gameObject.SendMessage("OnMouseDown");
            Assert.Equal("closed opened teach wake role true ", lua.lua["log"]);
            // PKCtrl forwards Update once per frame, so three frames give n = 3. RoleCtrl passes
            // its own GameObject, so role == go is true.
            Assert.Equal(3.0, lua.lua["PKCtrl.n"]);
        }
    }
}
