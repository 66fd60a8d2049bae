// The host's build of the match's chat, as the scene holds it: the chat log on its canvas layer,
// which stays up at no alpha while hidden, so that it fades and shows again; its rows of lines,
// the input panel with its send button, and the HUD's chat button that opens it; the scene's chat
// manager shows its lines there. The fade times and the team colours are in src/Data. Plain
// values; art is blank.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class ChatBuilder
    {
        public static void Build(UI_PlayMenuController menu)
        {
            UI_CanvasGroup layer = menu.GetComponent<UI_CanvasGroupController>().listCanvasGroup.Find(l => l.canvasType == CanvasGroupType.ChatLog);
            layer.disableGO = false;
            UI_ChatLog log = layer.gameObject.AddComponent<UI_ChatLog>();
            SceneBuilder.LoadData(log);
            GameObject button = SceneBuilder.Child(menu.gameObject, "buttonChat");
            button.AddComponent<Animator>();
            log.buttonShow = button.AddComponent<UI_ButtonController>();
            log.buttonShow.buttonType = UI_ButtonController.ButtonType.control1;
            SceneBuilder.Fill(log, 1);
            log.inputField.transform.SetParent(log.textInputPanel.transform, false);
            SceneBuilder.Child(log.textInputPanel, "buttonSend").AddComponent<Button>().onClick.AddListener(log.SendMessage);
            log.textInputPanel.SetActive(false);
            for (int i = 1; i <= 4; i++) {
                UI_ChatMessageItem row = SceneBuilder.Child(layer.gameObject, "message" + i).AddComponent<UI_ChatMessageItem>();
                SceneBuilder.LoadData(row);
                SceneBuilder.Fill(row, 2);
                row.gameObject.SetActive(false);
                log.listMessageItems_UI.Add(row);
            }
            foreach (GameObject root in EngineLoop.Roots()) {
                if (root.GetComponent<ManagerChat>() != null) root.GetComponent<ManagerChat>().chatLogPanel = log;
            }
        }
    }
}
