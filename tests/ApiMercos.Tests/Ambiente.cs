using ApiMercos;
using MercosStub;
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

// A CompanyToken e a URL são globais (ConnectionMercosCore.singleton): os testes rodam um de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ApiMercos.Tests
{
    /// <summary>
    /// Preparação comum: sobe o substituto da API do Mercos uma vez e aponta a biblioteca para ele
    /// antes que qualquer classe de request monte sua URI.
    /// </summary>
    public static class Ambiente
    {
        public const int TAMANHO_PAGINA = 2;
        public static readonly Guid CompanyToken = Guid.NewGuid();

        static Ambiente()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();

            var servidor = new ServidorMercos(porta, CompanyToken.ToString(), TAMANHO_PAGINA);
            servidor.iniciar();
            ConnectionMercosCore.singleton.UrlBase = servidor.UrlBase;
            ConnectionMercosCore.singleton.CompanyToken = CompanyToken;
        }

        public static void iniciar() { }
    }
}
