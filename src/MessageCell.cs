/*
 * MessageCell carries the content and layout of one popup: text, image name, callback, positions
 * of text, image and button, a force-image flag and a close callback. Its setters return the same
 * instance so calls can be chained, and PostMsg opens PopupPanel with the instance itself as the
 * argument. GuideShowControl is a singleton that opens the guide panel over a given button and
 * closes it on that button's first click.
 */
using System;
using Qarth;
namespace SydaTia.Game
{
    /// <summary>
    /// ui 弹框模型
    /// </summary>
    public class MessageCell
    {
        protected string m_lable;
        protected string m_ImgName;
        protected BerthType m_TextLablePos;
        protected BerthType m_ImgPos;
        protected BerthType m_ButtonPos;
        protected System.Action m_CallBack;
        protected bool m_IsForceShowImg = false;
        /// <summary>
        /// Set by both OnMsgPanelClosed and AppendCallBack, so whichever is called last wins.
        /// </summary>
        public System.Action appendCallBack;
        /// <summary>
        /// The three position fields keep the BerthType default until UpdateItemPostionInfo is
        /// called.
        /// </summary>
        public MessageCell(string  msg,string imgName = "",System.Action callBack = null)
        {
            m_lable = msg;
            m_ImgName = imgName;
            m_CallBack = callBack;
        }

        /// <summary>
        /// 标签显示的内容
        /// </summary>
        public string lable
        {
            get
            {
                return m_lable;
            }
        }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string imgName
        {
            get
            {
                return m_ImgName;
            }
        }
        /// <summary>
        /// 回掉函数
        /// </summary>
        public System.Action callBack
        {
            get
            {
                return m_CallBack;
            }
        }
        
        /// <summary>
        /// text 标签位置
        /// </summary>
        public BerthType textLablePos
        {
            get
            {
                return m_TextLablePos;

            }
        }

        /// <summary>
        /// 图片位置
        /// </summary>
        public BerthType imgPosType
        {
            get
            {
                return m_ImgPos;
            }
        }

        /// <summary>
        /// 按钮的位置
        /// </summary>
        public BerthType buttonType
        {
            get
            {
                return m_ButtonPos;
            }
        }
        /// <summary>
        /// 是否强制显示图片
        /// </summary>
        public bool isForceShowImg
        {
            get
            {
                return m_IsForceShowImg;
            }
         }


        /// <summary>
        ///  更换显示的内容
        /// </summary>
        public MessageCell ResetLable(string des)
        {
            m_lable = des;
            return this;
        }

        /// <summary>
        /// 更新item layout布局信息
        /// </summary>
        public MessageCell UpdateItemPostionInfo(BerthType textPos= BerthType.Center,BerthType imgPos = BerthType.Top, BerthType buttonPos = BerthType.Bottom)
        {
            m_TextLablePos = textPos;
            m_ImgPos = imgPos;
            m_ButtonPos = buttonPos;
            return this;
        }

        /// <summary>
        /// 发送一组数据信息
        /// </summary>
        public void PostMsg()
        {
            // The panel receives this instance, so any later changes to it are visible to the
            // panel.
            UIMgr.S.OpenPanel(UIID.PopupPanel, this);
        }

        /// <summary>
        /// 设置附加功能，当面板关闭时执行
        /// </summary>
        public MessageCell OnMsgPanelClosed(System.Action action) {
            appendCallBack = action;
            return this;
        }

        /// <summary>
        /// 设置是否强制显示一下图片
        /// </summary>
        public MessageCell SetForceShowImg( bool isForceShow)
        {
            m_IsForceShowImg = isForceShow;
            return this;
        }

        public MessageCell AppendCallBack(System.Action callBack)
        {
            appendCallBack = callBack;
            return this;
        }

        /// <summary>
        /// 通过静态构造方法，形成一个MessageCell；
        /// </summary>
        public static MessageCell Builder(string msg, string imgName = "", System.Action callBack = null)
        {
            return new MessageCell(msg, imgName, callBack);
        }

    }


    /// <summary>
    /// 引导显示
    /// </summary>
    public class GuideShowControl : TSingleton<GuideShowControl>
    {

        /// <summary>
        /// 按钮点击时，执行一段代码
        /// </summary>
        UnityEngine.UI.Button m_Button = null;



        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }
        /// <summary>
        /// 显示一段按钮，如果按钮本身还有挂载点击事件，则会先执行再执行原本的
        /// </summary>
        public void ShowGuideByButton(UnityEngine.RectTransform m_RealButton,int id =0)
        {
            // The guide panel is opened on top with the button's RectTransform and the id as
            // arguments.
            UIMgr.S.OpenTopPanel(UIID.MyGuidePanel, null, m_RealButton.rectTransform(), id);

            // The close hook is attached only when the target has a Button. Without one, nothing
            // here closes the guide panel.
            if(m_RealButton.GetComponent<UnityEngine.UI.Button>())
            {
                // The singleton keeps a single m_Button, so a later call replaces the reference
                // that ButtonClickCall removes its listener from.
                m_Button = m_RealButton.GetComponent<UnityEngine.UI.Button>();
                m_Button.onClick.AddListener(ButtonClickCall);
            }
            UnityEngine.Debug.Log("调用引导面板");
        }


        /// <summary>
        /// Removes itself after closing the guide, so only the first click closes it. The button's
        /// other listeners keep running.
        /// </summary>
        void ButtonClickCall()
        {
            UIMgr.S.ClosePanelAsUIID(UIID.MyGuidePanel);
            m_Button.onClick.RemoveListener(ButtonClickCall);
        }
    }
}
