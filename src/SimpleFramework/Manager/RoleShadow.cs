/*
 * Leaves fading afterimages of a skinned character while it moves. Every spacing-th moving frame,
 * Update bakes the current pose of the child named mesh into a static mesh. It places that mesh on
 * a new object beside the character with the same materials, layer, position and rotation, and
 * fades it out with TweenAlpha over disappearTime. Copies are kept in ht under a rising
 * frameIndex, and old ones are destroyed once maxSize newer ones exist. While the character stands
 * still, one copy is removed each frame. Setting no to 1 makes copies even without movement.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SimpleFramework.Manager {
    public class RoleShadow : MonoBehaviour {
        public int no;
        public int spacing = 20;
        /// <summary>
        /// 显示的最大数量
        /// </summary>
        public int maxSize = 10;
        /// <summary>
        /// 残影消失时间
        /// </summary>
        public float disappearTime = 0.5f;

        private Vector3 positionTemp;
        private SkinnedMeshRenderer meshRenderer;
        /// <summary>
        /// frameIndex starts at maxSize in Start, so with maxSize 10 the first copy has key 11, and
        /// adding key 21 removes key 11.
        /// </summary>
        private int frameIndex;
        /// <summary>
        /// Counts moving frames, not time: with spacing 20, a copy appears every 20th moving frame.
        /// </summary>
        private int startTime;
        private Hashtable ht = new Hashtable();

        // Use this for initialization
        void Start() {
            //角色上一帧位置
            this.positionTemp = transform.position;
            //当前帧编号
            this.frameIndex = this.maxSize;
            //取得子节点mesh的SkinnedMeshRenderer
            this.meshRenderer = (SkinnedMeshRenderer)transform.Find("mesh").GetComponent("SkinnedMeshRenderer");
        }

        // Update is called once per frame
        void Update() {
            //判断player是否发生移动
            if (this.positionTemp != transform.position || no == 1) {
                this.startTime++;
                //startTime % spacing == 0 控制残影生成速度
                //当前的编号除以刷新频率总数等于0时
                if ((this.startTime % this.spacing) == 0) {
                    //递增
                    this.frameIndex++;
                    //实例化一个新的Mesh
                    Mesh mesh = new Mesh();

                    mesh.name = this.frameIndex + string.Empty;
                    //烘焙网格
                    this.meshRenderer.BakeMesh(mesh);
                    //创建一个新的对象
                    GameObject newObj = new GameObject(this.frameIndex + string.Empty);

                    //为新的对象添加组件
                    MeshFilter meshFilter = newObj.AddComponent<MeshFilter>();
                    //选择烘焙好的网格
                    meshFilter.mesh = mesh;
                    //附加渲染材质
                    MeshRenderer meshRenderer = newObj.AddComponent<MeshRenderer>();

                    meshRenderer.sharedMaterials = this.meshRenderer.sharedMaterials;
                    //设定对象层级
                    newObj.layer = this.gameObject.layer;
                    //父节点设定同主角，使用同一个父节点
                    newObj.transform.parent = this.gameObject.transform.parent.transform;
                    //对象名称设定
                    newObj.name = this.frameIndex + string.Empty;
                    //设定对象位置，跟主角相同
                    newObj.transform.position = this.transform.position;

                    //设定朝向 对象生成后主角朝向不会发生变化
                    newObj.transform.eulerAngles = new Vector3(
                        this.transform.eulerAngles.x,
                        this.transform.eulerAngles.y,
                        this.transform.eulerAngles.z);

                    TweenAlpha tweenAlpha = newObj.AddComponent<TweenAlpha>();

                    tweenAlpha.from = 1;
                    tweenAlpha.to = 0;
                    tweenAlpha.duration = this.disappearTime;

                    this.ht.Add(this.frameIndex, newObj);
                    // Adding copy n drops copy n - maxSize, keeping at most maxSize alive.
                    // The baked mesh is not destroyed with its copy, so each copy's mesh is
                    // destroyed with it.
                    if (this.ht.Contains(this.frameIndex - maxSize)) {
                        Destroy(((GameObject)this.ht[this.frameIndex - maxSize]).GetComponent<MeshFilter>().mesh);
                        Destroy((GameObject)this.ht[this.frameIndex - maxSize]);
                        this.ht.Remove(this.frameIndex - this.maxSize);
                    }
                    // positionTemp only updates when a copy is made, so after the character stops,
                    // counting goes on until the next copy is made at the resting point.
                    this.positionTemp = transform.position;
                }
            }
            else {
                foreach (DictionaryEntry item in this.ht) {
                    Destroy(((GameObject)item.Value).GetComponent<MeshFilter>().mesh);
                    Destroy((GameObject)item.Value);
                    // Removing inside foreach would break the enumeration, so the loop ends after
                    // one entry; Hashtable order is unspecified, so that entry need not be the
                    // oldest.
                    this.ht.Remove(item.Key);
                    break;
                }
            }
        }
    }
}
