namespace BelvoVia.Resx {
    /// <summary>
    ///   Classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta, como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelvoVia.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Sobre.
        /// </summary>
        public static string ABOUT {
            get {
                return ResourceManager.GetString("ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Tempo médio dos pedidos.
        /// </summary>
        public static string AVERAGE_TIME_ORDER {
            get {
                return ResourceManager.GetString("AVERAGE_TIME_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Som de Novo Pedido.
        /// </summary>
        public static string BEEP_NEW_ORDER {
            get {
                return ResourceManager.GetString("BEEP_NEW_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Não.
        /// </summary>
        public static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a As alterações foram salvas com sucesso! &lt; br / &gt;&lt; br / &gt; as alterações entram em vigor imediatamente.
        /// </summary>
        public static string CHANGES_SAVED {
            get {
                return ResourceManager.GetString("CHANGES_SAVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Verifique sua conexão de rede&lt;br /&gt;e tente novamente.
        /// </summary>
        public static string CHECK_NETWORK {
            get {
                return ResourceManager.GetString("CHECK_NETWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Verifique a url do servidor KDS.
        /// </summary>
        public static string CHECK_URL_SERVER {
            get {
                return ResourceManager.GetString("CHECK_URL_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Observação.
        /// </summary>
        public static string COMMENT {
            get {
                return ResourceManager.GetString("COMMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Servidor KDS configurado:.
        /// </summary>
        public static string CONFIGURED_SERVER {
            get {
                return ResourceManager.GetString("CONFIGURED_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Sim.
        /// </summary>
        public static string CONFIRM {
            get {
                return ResourceManager.GetString("CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Produto.
        /// </summary>
        public static string CONTENT {
            get {
                return ResourceManager.GetString("CONTENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a .
        /// </summary>
        public static string DELIVERY {
            get {
                return ResourceManager.GetString("DELIVERY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Habilitar impressora.
        /// </summary>
        public static string ENABLE_PRINTER {
            get {
                return ResourceManager.GetString("ENABLE_PRINTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a (\uF59C, \uF31F, \uF150, \uF18E, \uF00A).
        /// </summary>
        public static string FONT_AWESOME {
            get {
                return ResourceManager.GetString("FONT_AWESOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a &apos;OpenSans-Light&apos;.
        /// </summary>
        public static string FONT_LIGHT {
            get {
                return ResourceManager.GetString("FONT_LIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a &apos;OpenSans-SemiBold&apos;.
        /// </summary>
        public static string FONT_MEDIUM {
            get {
                return ResourceManager.GetString("FONT_MEDIUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a &apos;OpenSans-ExtraBold&apos;.
        /// </summary>
        public static string FONT_NUMBER {
            get {
                return ResourceManager.GetString("FONT_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a &apos;OpenSans-Regular&apos;.
        /// </summary>
        public static string FONT_REGULAR {
            get {
                return ResourceManager.GetString("FONT_REGULAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Item.
        /// </summary>
        public static string ITEM {
            get {
                return ResourceManager.GetString("ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Item(ns) selecionado(s).
        /// </summary>
        public static string ITEMS_SELECTED {
            get {
                return ResourceManager.GetString("ITEMS_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a O sistema KDS exibe a lista de itens que devem ser preparados na cozinha. Cada item tem um cartão que exibe informações sobre cada que item e o cliente do que solicitou.
        /// 
        ///Um dos benefícios do KDS é exibir o tempo decorrido para cada Item do pedido desde o momento que o pedido chega na cozinha. Isso permite que você visualmente priorize itens de acordo com o tempo que levaram para chegar à cozinha.
        ///.
        /// </summary>
        public static string KDS_DESCRIPTION {
            get {
                return ResourceManager.GetString("KDS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nº do KDS:.
        /// </summary>
        public static string KDS_ID {
            get {
                return ResourceManager.GetString("KDS_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Houve um problema ao carregar os pedidos. &lt; br / &gt;&lt; br / &gt; Por favor, recomece ou reinicie o aplicativo.
        /// </summary>
        public static string LOADING_FAILED {
            get {
                return ResourceManager.GetString("LOADING_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nome.
        /// </summary>
        public static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Não há comentario.
        /// </summary>
        public static string NO_COMMENT {
            get {
                return ResourceManager.GetString("NO_COMMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Não há pedido
        ///para mostrar&lt;br/&gt;
        ///aqui.
        /// </summary>
        public static string NO_ORDERS_TO_DISPLAY {
            get {
                return ResourceManager.GetString("NO_ORDERS_TO_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nenhuma URL foi encontrada.Verifique sua conexão de rede &lt;br/&gt;e tente novamente.
        /// </summary>
        public static string NO_URL_FOUND {
            get {
                return ResourceManager.GetString("NO_URL_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Abrir.
        /// </summary>
        public static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Reabrir item.
        /// </summary>
        public static string OPEN_ITEM_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("OPEN_ITEM_BUTTON_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Reabrir pedido.
        /// </summary>
        public static string OPEN_ORDER_VIEW {
            get {
                return ResourceManager.GetString("OPEN_ORDER_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a DETALHE DO PEDIDO.
        /// </summary>
        public static string ORDER_DETAIL_VIEW {
            get {
                return ResourceManager.GetString("ORDER_DETAIL_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nº do pedido:.
        /// </summary>
        public static string ORDER_ID {
            get {
                return ResourceManager.GetString("ORDER_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Pedido às.
        /// </summary>
        public static string ORDER_TIME {
            get {
                return ResourceManager.GetString("ORDER_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Comanda/Mesa.
        /// </summary>
        public static string ORDERCHECK_TABLE {
            get {
                return ResourceManager.GetString("ORDERCHECK/TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a .
        /// </summary>
        public static string PICKUP {
            get {
                return ResourceManager.GetString("PICKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Plataforma:.
        /// </summary>
        public static string PLATAFORM {
            get {
                return ResourceManager.GetString("PLATAFORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Erro ao acessar lista de impressoras.
        /// </summary>
        public static string PRINTER_LIST_ERROR {
            get {
                return ResourceManager.GetString("PRINTER_LIST_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Remota.
        /// </summary>
        public static string PRINTER_NOT_DEFINED {
            get {
                return ResourceManager.GetString("PRINTER_NOT_DEFINED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nome de Impressora:.
        /// </summary>
        public static string PRINTERNAME {
            get {
                return ResourceManager.GetString("PRINTERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Impressão.
        /// </summary>
        public static string PRINTOUT {
            get {
                return ResourceManager.GetString("PRINTOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a PUXE PARA BAIXO PARA ATUALIZAR.
        /// </summary>
        public static string PULL_DOWN_TO_REFRESH {
            get {
                return ResourceManager.GetString("PULL_DOWN_TO_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Quantidade.
        /// </summary>
        public static string QUANTITY {
            get {
                return ResourceManager.GetString("QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Liberar item.
        /// </summary>
        public static string RELEASE_ITEM_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("RELEASE_ITEM_BUTTON_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a &lt;br/&gt;Liberar&lt;br/&gt; itens selecionados.
        /// </summary>
        public static string RELEASE_ITENS_BUTTON {
            get {
                return ResourceManager.GetString("RELEASE_ITENS_BUTTON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a LIBERAR PEDIDO.
        /// </summary>
        public static string RELEASE_ORDER_VIEW {
            get {
                return ResourceManager.GetString("RELEASE_ORDER_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a RELEASED.
        /// </summary>
        public static string RELEASED {
            get {
                return ResourceManager.GetString("RELEASED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Reabrir pedido.
        /// </summary>
        public static string REOPEN_ORDERS {
            get {
                return ResourceManager.GetString("REOPEN_ORDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Reabrir pedidos selecionados.
        /// </summary>
        public static string REOPEN_SELECTED_ORDERS {
            get {
                return ResourceManager.GetString("REOPEN_SELECTED_ORDERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Nº de Série.
        /// </summary>
        public static string SERIAL_NO {
            get {
                return ResourceManager.GetString("SERIAL_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Configurações.
        /// </summary>
        public static string SETTINGS_VIEW {
            get {
                return ResourceManager.GetString("SETTINGS_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Opa, alguma coisa deu errado! &lt; br / &gt;Por favor, contacte seu Administrador.
        /// </summary>
        public static string SOMETHING_WENT_WRONG {
            get {
                return ResourceManager.GetString("SOMETHING_WENT_WRONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Bell.
        /// </summary>
        public static string SOUND1 {
            get {
                return ResourceManager.GetString("SOUND1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Cow Bell.
        /// </summary>
        public static string SOUND2 {
            get {
                return ResourceManager.GetString("SOUND2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Net.
        /// </summary>
        public static string SOUND3 {
            get {
                return ResourceManager.GetString("SOUND3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a INICIO DO CARREGAMENTO.
        /// </summary>
        public static string START_LOADING {
            get {
                return ResourceManager.GetString("START_LOADING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Status.
        /// </summary>
        public static string STATUS {
            get {
                return ResourceManager.GetString("STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Houve um problema ao processar o seu pedido!&lt;br/&gt;Por favor, informe nossa equipa de suporte.
        ///[status code:.
        /// </summary>
        public static string STATUS_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("STATUS_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a RESUMO DOS PEDIDOS.
        /// </summary>
        public static string SUMMARY_OF_REQUESTS {
            get {
                return ResourceManager.GetString("SUMMARY_OF_REQUESTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Resumo dos pedidos.
        /// </summary>
        public static string SUMMARY_REQUEST {
            get {
                return ResourceManager.GetString("SUMMARY_REQUEST", resourceCulture);
            }
        }
        
        public static string TERM1 {
            get {
                return ResourceManager.GetString("TERM1", resourceCulture);
            }
        }
        
        public static string TERM2 {
            get {
                return ResourceManager.GetString("TERM2", resourceCulture);
            }
        }
        
        public static string TERM3 {
            get {
                return ResourceManager.GetString("TERM3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Este software opera  e se integra com os Sistemas DRABERIX V3: Manager Server [CliSiTef] que processa toda regra de negócio e os bancos de dados Firebird [DB Client] que registram os acessos, pagamentos e vendas, além do GCM [DRABERIX] que traz toda a programação de Cardápio do sistema, e do SiTef [SiTefII] que gerência os cartões das operadores de clientes..
        /// </summary>
        public static string TERM4 {
            get {
                return ResourceManager.GetString("TERM4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a TERMO DE CONTRATO.
        /// </summary>
        public static string TERMS_AND_CONDITION {
            get {
                return ResourceManager.GetString("TERMS_AND_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a TERMOS E CONDIÇÕES.
        /// </summary>
        public static string TERMS_AND_CONDITIONS {
            get {
                return ResourceManager.GetString("TERMS_AND_CONDITIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a /api/kdsdisplay.
        /// </summary>
        public static string teste {
            get {
                return ResourceManager.GetString("teste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Tempo decorrido desde&lt;br/&gt; que o pedido chegou.
        /// </summary>
        public static string TIME_ELAPSED {
            get {
                return ResourceManager.GetString("TIME_ELAPSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a IMPRIMIR.
        /// </summary>
        public static string TOPRINT {
            get {
                return ResourceManager.GetString("TOPRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Cupon.
        /// </summary>
        public static string TYPE_COUPON {
            get {
                return ResourceManager.GetString("TYPE_COUPON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Tipo de Entrega:.
        /// </summary>
        public static string TYPE_OF_DELIVERY {
            get {
                return ResourceManager.GetString("TYPE_OF_DELIVERY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Comanda.
        /// </summary>
        public static string TYPE_ORDERCHECK {
            get {
                return ResourceManager.GetString("TYPE_ORDERCHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a POS.
        /// </summary>
        public static string TYPE_POSORDER {
            get {
                return ResourceManager.GetString("TYPE_POSORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a Mesa.
        /// </summary>
        public static string TYPE_TABLE {
            get {
                return ResourceManager.GetString("TYPE_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a URL do servidor KDS:.
        /// </summary>
        public static string URL_KDS_SERVER {
            get {
                return ResourceManager.GetString("URL_KDS_SERVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Localiza uma cadeia de caracteres localizada semelhante a O que é KDS?.
        /// </summary>
        public static string WHAT_IS_KDS {
            get {
                return ResourceManager.GetString("WHAT_IS_KDS", resourceCulture);
            }
        }
    }
}
