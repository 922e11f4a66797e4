// Stand-in of the Spine runtime (Spine): skeleton data, skeletons, skins, slots and attachments that keep what they are given; nothing is drawn or animated.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>A list, as in the Spine runtime.</summary>
    public class ExposedList<T> : List<T>
    {
        public ExposedList() { }
    }

    public abstract class Attachment
    {
        public string Name { get; }
        public override string ToString() => Name;
    }

    public class SlotData
    {
        public int Index { get; }
        public string Name { get; }
        /// <summary>The attachment the slot shows in the setup pose (null for none).</summary>
        public string AttachmentName { get; set; }
        public float A { get; set; } = 1;

        public override string ToString() => Name;
    }

    /// <summary>Attachments by slot index and name.</summary>
    public class Skin
    {
        readonly Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();
        public string Name { get; }

        public Attachment GetAttachment(int slotIndex, string name) =>
            attachments.TryGetValue((slotIndex, name), out var a) ? a : null;

        public override string ToString() => Name;
    }

    public class SkeletonData
    {
        public ExposedList<SlotData> Slots { get; } = new ExposedList<SlotData>();
        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

        /// <summary>
        /// A null name is not rejected here, while the Spine runtime throws ArgumentNullException.
        /// </summary>
        public SlotData FindSlot(string slotName) => Slots.Find(s => s.Name == slotName);

        public Skin FindSkin(string skinName)
        {
            if (skinName == null) throw new ArgumentNullException(nameof(skinName), "skinName cannot be null.");
            return Skins.Find(s => s.Name == skinName);
        }
    }

    public class Slot
    {
        public SlotData Data { get; }
        public Skeleton Skeleton { get; }
        public float A { get; set; }
        /// <summary>The attachment shown (null for none).</summary>
        public Attachment Attachment { get; set; }

        public Slot(SlotData data, Skeleton skeleton)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data), "data cannot be null.");
            Skeleton = skeleton;
            SetToSetupPose();
        }

        public void SetToSetupPose()
        {
            A = Data.A;
            Attachment = Data.AttachmentName == null ? null : Skeleton?.GetAttachment(Data.Index, Data.AttachmentName);
        }

        public override string ToString() => Data.Name;
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public ExposedList<Slot> Slots { get; } = new ExposedList<Slot>();
        public Skin Skin { get; private set; }

        public Skeleton(SkeletonData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data), "data cannot be null.");
            foreach (var sd in data.Slots) Slots.Add(new Slot(sd, this));
        }

        public void SetSkin(string skinName)
        {
            Skin skin = Data.FindSkin(skinName);
            if (skin == null) throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
            SetSkin(skin);
        }

        /// <summary>Changes the skin. With no skin before, each slot takes its setup attachment from the new skin.</summary>
        public void SetSkin(Skin newSkin)
        {
            if (newSkin == Skin) return;
            // Only a first skin fills the slots here. Going from one skin to another leaves each
            // slot's attachment as it was, while the Spine runtime also swaps in the new skin's
            // entries for attachments the old skin had shown.
            if (newSkin != null && Skin == null)
            {
                foreach (var slot in Slots)
                {
                    string name = slot.Data.AttachmentName;
                    if (name == null) continue;
                    Attachment a = newSkin.GetAttachment(slot.Data.Index, name);
                    if (a != null) slot.Attachment = a;
                }
            }
            Skin = newSkin;
        }

        /// <summary>The attachment of this name for the slot, from the skin.</summary>
        public Attachment GetAttachment(string slotName, string attachmentName)
        {
            SlotData sd = Data.FindSlot(slotName);
            return sd == null ? null : GetAttachment(sd.Index, attachmentName);
        }

        public Attachment GetAttachment(int slotIndex, string attachmentName)
        {
            if (attachmentName == null) throw new ArgumentNullException(nameof(attachmentName), "attachmentName cannot be null.");
            // This stub looks only in the current skin, so with no skin it gives null. The Spine
            // runtime falls back to the data's default skin.
            return Skin?.GetAttachment(slotIndex, attachmentName);
        }

        public void SetSlotsToSetupPose()
        {
            foreach (var slot in Slots) slot.SetToSetupPose();
        }
    }
}
