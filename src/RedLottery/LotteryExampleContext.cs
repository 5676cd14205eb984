/*
 * Sets up the dependency-injection context for the lottery example. mapBindings registers the
 * environment and a localized message accessor as injectable values, then lets
 * RedLotteryConfiguration add the commands and special classes. It also answers every user-id
 * request with a fixed id. After all bindings exist, postBindings dispatches the startup command.
 * The message accessor's texts come from a strings config table, one Chinese and one English
 * message per code.
 */
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector;

using Zalrevik;
using Zalrevik.Data;

namespace RedLottery
{
    public class LotteryExampleContext : MVCSContext
    {
        public LotteryExampleContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// The environment and the message accessor are bound before RedLotteryConfiguration runs,
        /// so its bindings can depend on them.
        /// </summary>
        protected override void mapBindings()
        {
            base.mapBindings();

            LitJsonUtils.RegisterCustomImporter();

            Env.activeProfiles = EnvCfg.GetProfiles(false, AppChannelType.demo, AppBuildType.debug);

            IEnvironment env = Env.sharedInstance;
            injectionBinder.Bind<IEnvironment>().ToValue(env);

            MessageSourceAccessor messageSourceAccessor = MessageSourceAccessor();
            injectionBinder.Bind<MessageSourceAccessor>().ToValue(messageSourceAccessor).ToSingleton();

            // Commands and special classes
            new RedLotteryConfiguration().DoContextConfig(this);

            IEventDispatcher dispatcher = injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
            // Every SpiUserIdRequest is answered at once by dispatching SpiUserId with a fixed
            // string. LotteryMediator converts that payload to an int and shows it as lowercase
            // hex.
            dispatcher.AddListener(LotteryEventType.SpiUserIdRequest, () =>
            {
                dispatcher.Dispatch(LotteryEventType.SpiUserId, "666888");
            });
        }

        protected override void postBindings()
        {
            base.postBindings();

            // 开机启动 命令
            dispatcher.Dispatch(LotteryEventType.CommandSetup);
        }

        /// <summary>
        /// Loads every StringDef row through a repository built for the "strings" table under
        /// Config/metadata. It adds each row's Chinese and English text under the row's code, and
        /// wraps the result in the accessor that mapBindings binds as a singleton. If FindAll
        /// returns null, the accessor is built over an empty source.
        /// </summary>
        private MessageSourceAccessor MessageSourceAccessor()
        {
            GameDefRepositoryFactory factory = new GameDefRepositoryFactory();
            factory.AddConfigTableMeta(typeof(StringDef), "Config/metadata", "strings");
            StringDefRepo repo = factory.GetRepository<StringDefRepo>();

            StaticMessageSource staticMessageSource = new StaticMessageSource();

            IEnumerable<StringDef> defs = repo.FindAll();
            if (defs != null)
            {
                foreach (StringDef def in defs)
                {
                    AddMessageTo(staticMessageSource, def.code, Locale.SIMPLIFIED_CHINESE, def.zhcnValue);
                    AddMessageTo(staticMessageSource, def.code, Locale.ENGLISH, def.enValue);
                }
            }

            return new MessageSourceAccessor(staticMessageSource, null);
        }

        /// <summary>
        /// Skips a message whose code or text has no text. A row that fills in only one language
        /// therefore adds only that locale.
        /// </summary>
        private void AddMessageTo(StaticMessageSource source, string code, string locale, string msg)
        {
            if (StringUtils.HasText(code) && StringUtils.HasText(msg))
            {
                source.AddMessage(code, locale, msg);
            }
        }
    }
}
