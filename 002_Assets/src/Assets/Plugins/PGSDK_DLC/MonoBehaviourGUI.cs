using UnityEngine;

namespace Prime31
{
    // Prime31 示例界面的 MonoBehaviour 基类（StoreKitGUIManager 继承它）
    public class MonoBehaviourGUI : MonoBehaviour
    {
    }
}
