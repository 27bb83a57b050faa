/*
 * A stack of reusable T items: the constructor builds Count of them through the factory, and pop
 * hands out the most recently pushed one, calling the factory again only when the stack is empty.
 */
using System;
using System.Collections.Generic;

public class GameObjectPool<T> {
    private Stack<T> FreeList = new Stack<T>();
    private Func<T> Factory;

    public GameObjectPool(int Count, Func<T> NewFactory) {
        Factory = NewFactory;
        for(int i=0; i<Count; i++) {
            FreeList.Push(Factory());
        }
    }

    public T pop() {
        return FreeList.Count > 0 ? FreeList.Pop() : Factory();
    }

    public void push(T Item) {
        //같은 것을 두번 넣지 않음
        if(!FreeList.Contains(Item)) {
            FreeList.Push(Item);
        }
    }
}
