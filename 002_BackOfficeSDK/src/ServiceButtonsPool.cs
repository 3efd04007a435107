/*
 * A pool of ServiceButtonView that records which service type its buttons serve; the supplied
 * function creates the buttons.
 */
using System;
using UnityEngine;

namespace BackOfficeSDK
{
    class ServiceButtonsPool : ObjectPool<ServiceButtonView> {
        public readonly string serviceType;

        public ServiceButtonsPool (string serviceType, Func<Transform, ServiceButtonView> createObjectFunction) : base(createObjectFunction) {
            this.serviceType = serviceType;
        }
    }
}
