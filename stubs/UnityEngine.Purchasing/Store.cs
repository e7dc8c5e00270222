// Stand-in for Unity IAP's set-up and store side (headless billing stand-in): initialises on a later frame and
// lists the registered products at a fixed price; every purchase answers unpaid (OnPurchaseFailed, UserCancelled)
// on a later frame, unless a test armed UnityPurchasing.TestGrantNextPurchase.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing {
    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IGooglePlayConfiguration {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule : IPurchasingModule {
        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal string publicKey;

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public T Configure<T>() where T : class {
            return new StoreConfiguration(this) as T;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id));
            return this;
        }

        class StoreConfiguration : IGooglePlayConfiguration {
            readonly ConfigurationBuilder builder;

            public StoreConfiguration(ConfigurationBuilder builder) { this.builder = builder; }

            public void SetPublicKey(string key) { builder.publicKey = key; }
        }
    }

    public static class UnityPurchasing {
        // Test-only switch: only a test's own call may set this. When set, the next purchase is answered paid
        // (ProcessPurchase) instead of OnPurchaseFailed, and the switch clears.
        static bool grantNext;

        // Test-only: only a test's own call may use this. Makes the next purchase answer paid, once.
        public static void TestGrantNextPurchase() { grantNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.products) {
                products.Add(new Product(d, new ProductMetadata(0.99m, "USD", "$0.99")));
            }
            Store store = new Store(listener, products);
            Later(() => {
                if (products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }

        // Runs the action once, on the next frame's update.
        static void Later(Action action) {
            Action once = null;
            once = () => {
                EngineLoop.OnUpdate -= once;
                action();
            };
            EngineLoop.OnUpdate += once;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions {
            readonly IStoreListener listener;
            readonly ProductCollection collection;
            Product pending;

            public Store(IStoreListener listener, List<Product> products) {
                this.listener = listener;
                collection = new ProductCollection(products);
            }

            public ProductCollection products { get { return collection; } }

            public T GetExtension<T>() where T : class { return this as T; }

            // No purchase is ever deferred by this store.
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

            public void InitiatePurchase(Product product) {
                if (product == null) {
                    Debug.LogWarning("Trying to purchase null Product");
                    return;
                }
                if (pending != null) {
                    Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                    return;
                }
                pending = product;
                bool paid = grantNext;
                grantNext = false;
                Later(() => {
                    pending = null;
                    if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                });
            }
        }
    }
}
