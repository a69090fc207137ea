/*
 * Routes server logic messages to signals by message id. Handler classes bound to
 * IGamestateServiceHandler are created on each connect and register their signals through
 * AddMessageHandler. Each incoming message whose id has a registered signal is then dispatched
 * with its raw data string. The IMessageHandler members forward to the SgsService base, so
 * handlers send and poll through that interface.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common.Managers;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public class GamestateService : SgsService, IMessageHandler
    {
        [Inject]
        public IInjector Injector { get; set; }

        /// <summary>
        /// Holds one signal per message id, and ids are matched as exact strings.
        /// </summary>
        private Dictionary<string, Signal<string>> messageHandlers =
            new Dictionary<string, Signal<string>>();

        public void AddMessageHandler(string messageId, Signal<string> handlingSignal)
        {
            // Overwrites any earlier signal for the id, so registering again on every connect
            // replaces entries instead of adding duplicates.
            messageHandlers[messageId] = handlingSignal;
        }

        public void RemoveMessageHandler(string messageId)
        {
            if (messageHandlers.ContainsKey(messageId))
            {
                messageHandlers.Remove(messageId);
            }
        }

        protected override void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
        {
            // The base handling runs first; messages whose id has no registered signal are then
            // ignored.
            base.HandleOnLogicMessageRecived(sender, e);

            var messageId = e.MessageId;
            Signal<string> handlingSignal;
            if (messageHandlers.TryGetValue(messageId, out handlingSignal))
            {
                handlingSignal.Dispatch(e.Data);
            }
        }

        public override SgsIdentities Identity
        {
            get
            {
                return SgsIdentities.GamestateService;
            }
        }

        protected override void HandleOnConnect(object sender, ConnectionStatusArgs e)
        {
            // ToList takes a snapshot of the bindings before any instance is created.
            var bindings = Injector.binder.GetAllBindingsOf<IGamestateServiceHandler>().ToList();
            foreach (var binding in bindings)
            {
                // A new handler instance is created per binding on every connect. Its InitHandlers
                // runs before base.HandleOnConnect, so the signals are registered before the base
                // connect handling.
                var instance = Injector.Instantiate(binding as IInjectionBinding)
                    as IGamestateServiceHandler;
                instance.InitHandlers(this);
            }
            base.HandleOnConnect(sender, e);
        }

        /// <summary>
        /// These explicit implementations expose base members through IMessageHandler by forwarding
        /// each call unchanged.
        /// </summary>
        void IMessageHandler.PollMessages()
        {
            base.PollMessages();
        }

        void IMessageHandler.SendMessage(string msg_id, string parameters)
        {
            base.SendMessage(msg_id, parameters);
        }

        ConnectionStatuses IMessageHandler.GetCurrentConnectionStatus()
        {
            return base.GetCurrentConnectionStatus();
        }

        SimpleConnectionStatuses IMessageHandler.GetCurrentSimpleConnectionStatus()
        {
            return base.GetCurrentSimpleConnectionStatus();
        }

        bool IMessageHandler.AreRemainingMessagesInQueue()
        {
            return base.AreRemainingMessagesInQueue();
        }
    }
}
