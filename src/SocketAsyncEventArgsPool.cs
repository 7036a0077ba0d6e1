/*
 * Stack of reusable SocketAsyncEventArgs. Push and Pop lock on the stack, the constructor capacity
 * only sizes it initially, and Pop on an empty pool throws InvalidOperationException from Stack.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

/// <summary>
/// SocketAsyncEventArgs 栈式对象池
/// </summary>
class SocketAsyncEventArgsPool
{
    private Stack<SocketAsyncEventArgs> m_pool;

    ~SocketAsyncEventArgsPool()
    {
        m_pool = null;
    }

    public SocketAsyncEventArgsPool(int capacity)
    {
        m_pool = new Stack<SocketAsyncEventArgs>(capacity);
    }

    public void Push(SocketAsyncEventArgs item)
    {
        // Null items are refused, so Pop only hands out objects that were actually pushed.
        if (item == null) { throw new ArgumentNullException("Items added to a SocketAsyncEventArgsPool cannot be null"); }
        lock (m_pool)
        {
            m_pool.Push(item);
        }
    }

    public SocketAsyncEventArgs Pop()
    {
        lock (m_pool)
        {
            return m_pool.Pop();
        }
    }

    public int Count
    {
        get { return m_pool.Count; }
    }
}
