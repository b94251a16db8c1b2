/*
 * Keeps one establishment row of ldp_Estabelecimento, keyed by CodEstabel, in its five string
 * properties and writes it to the database named by Banco. Localizar reads the row into
 * DsEstabelecimento and copies it into the properties through CarregaAtributos. Modificar depends
 * on that DataSet, so a lookup must come first. Incluir, Modificar and Excluir go through the
 * private Validar and then run a parameterised statement on the shared dbAcess object. Pesquisa
 * and ListaEstabelecimento return DataSets without filling the properties, and IncluiDados maps a
 * fixed-width text row onto a delete, an insert or an update. Failures return false or null and
 * leave messages in Erros.
 */
using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
    public class Estabelecimento
    {
        //Variaveis
        // variavel que guarda codigo do SQL a ser executado na operacao do banco de dados
        private string Sql = "";

        // variavel que guarda objeto de acesso ao banco de dados
        private dba.DbAcesso dbAcess = new dba.DbAcesso();

        // variavel resultado do sql (tabela virtual)
        private DataSet DsEstabelecimento = new DataSet();

        /// <summary>
        /// Callers read this through Erro. Most public methods clear it first, while IncluiDados
        /// relies on the methods it calls to do so.
        /// </summary>
        private ArrayList Erros = new ArrayList(); // erros do programa
        private Util.Funcoes Funcoes = new Util.Funcoes(); // classe de funcoes

        /// <summary>
        /// All five fields start as empty strings, so an unset field is passed to addParam as an
        /// empty string rather than null.
        /// </summary>
        private string _CodEstabel = "";
        private string _Nome = "";
        private string _CGC = "";
        private string _Cidade = "";
        private string _Estado = "";
        
        // condigo direto do Estabelecimento
        public string CodEstabel
        {
            get
            {
            	return _CodEstabel;
            }
            set
            {
            	_CodEstabel = value;
            }
        }

        // Descricao do Estabelecimento
        public string Nome
        {
            get
            {
            	return _Nome;
            }
            set
            {
            	_Nome = value;
            }
        }

        // CGC do Estabelecimento
        public string CGC
        {
            get
            {
            	return _CGC;
            }
            set
            {
            	_CGC = value;
            }
        }

        // Cidade do Estabelecimento
        public string Cidade
        {
            get
            {
            	return _Cidade;
            }
            set
            {
            	_Cidade = value;
            }
        }

        // Estado do Estabelecimento
        public string Estado
        {
            get
            {
            	return _Estado;
            }
            set
            {
            	_Estado = value;
            }
        }


        // retorna erros de execucao para o programador
        public ArrayList Erro
        {
            get
            {
            	return Erros;
            }
            set
            {
            	Erros = value;
            }
        }


        // insere dados na tabela ldp_Estabelecimento 

        public bool Incluir( string Banco )
        {
            // Validar("add") rejects a CodEstabel that already exists before any INSERT is sent.
            Erros.Clear();
            // valida informacoes para gravar
            if( Validar( "add", Banco ) == false ) 
            {
                return false;
            }                        

            Sql = "INSERT INTO ldp_Estabelecimento (CodEstabel,Nome,CGC,Cidade,Estado)" +
                                        "VALUES" +
                                        "(@CodEstabel,@Nome,@CGC,@Cidade,@Estado) ";

            // All five values go in as parameters, so Nome or Cidade may hold quotes without
            // escaping.
            dbAcess.addParam( "@CodEstabel",CodEstabel);
            dbAcess.addParam( "@Nome",Nome);
            dbAcess.addParam( "@CGC",CGC);
            dbAcess.addParam( "@Cidade",Cidade);
            dbAcess.addParam( "@Estado",Estado);

            dbAcess.execQueryUpdate( Sql, Banco );

            // Only the first dbAcess error is kept, with the method name in front.
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.Incluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Incluir


        // altera dados na tabela ldp_Estabelecimento 

        public bool Modificar( string Banco )
        {
            // Validar("mod") passes once the last Localizar, Pesquisa or ListaEstabelecimento left
            // at least one row in DsEstabelecimento. It does not check that row's code against
            // CodEstabel.
            Erros.Clear();
            // valida informacoes para alterar
            if( Validar( "mod", Banco ) == false ) 
            {
                return false;
            }                        

            // CodEstabel is the only key, so every other column is rewritten from the properties,
            // including any that are left empty.
            Sql = "UPDATE ldp_Estabelecimento SET Nome=@Nome,CGC=@CGC,Cidade=@Cidade,Estado=@Estado " +
                 " WHERE CodEstabel=@CodEstabel ";

            dbAcess.addParam( "@CodEstabel",CodEstabel);
            dbAcess.addParam( "@Nome",Nome);
            dbAcess.addParam( "@CGC",CGC);
            dbAcess.addParam( "@Cidade",Cidade);
            dbAcess.addParam( "@Estado",Estado);

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.Modificar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Modificar


        // exclui dados na tabela ldp_Estabelecimento 

        public bool Excluir( string Banco )
        {
            // Status "del" matches no branch in Validar, so the DELETE runs whether or not the
            // code exists.
            Erros.Clear();
            // valida informacoes para excluir
            if( Validar( "del", Banco ) == false ) 
            {
                return false;
            }     

                                
            Sql = " DELETE FROM ldp_Estabelecimento " + 
                  " WHERE  CodEstabel=@CodEstabel";

            dbAcess.addParam( "@CodEstabel",CodEstabel);

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.Excluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Excluir

        // validar dados na tabela ldp_Estabelecimento 

        private bool Validar( string Status, string Banco )
        {
            // Only "mod" and "add" are checked, and any other Status returns true.
            Erros.Clear();
            DataSet Ds;

            // alterar
            if( Status == "mod" )
            {
                if( DsEstabelecimento.Tables.Count == 0 )
                {
                    Erros.Add( "Estabelecimento.Validar: " + "O Metodo Localizar deve ser executado antes do Modificar" );
                    return false;
                }
                if( DsEstabelecimento.Tables[0].Rows.Count == 0 )
                {
                    Erros.Add( "Estabelecimento.Validar: " + "Estabelecimento nao encontrado" );
                    return false;
                }
            }

            // incluir
            if( Status == "add" )
            {
                // verifica se ja existe
                Ds = new DataSet();

                // Quotes are doubled for this concatenated lookup, so a code of A'B is sent as
                // 'A''B'. A null code becomes ''.
                Sql = "SELECT CodEstabel FROM ldp_Estabelecimento " +
                      " WHERE CodEstabel='" + (CodEstabel ?? "").Replace("'", "''") + "' ";

                Ds = dbAcess.execSql( Sql, Banco );

                if( dbAcess.Erros.Count > 0 )
                {
                    // Unlike the public methods, this copies every dbAcess error and adds no
                    // prefix.
                    Erros.AddRange(dbAcess.Erros);
                    return false;

                }
                // Assumes execSql returns a table whenever it reports no error.
                if( Ds.Tables[0].Rows.Count > 0 )
                {
                    Erros.Add( "Estabelecimento.Validar: " + "Estabelecimento ja cadastrado" );
                    return false;                    

                }
            }

            return true;

        }//final Validar

        // pesquisa 
        public DataSet Pesquisa(string codEstabelecimento, string Banco )
        {
            // Takes the code as an argument instead of using CodEstabel and leaves the properties
            // alone. It still replaces DsEstabelecimento, which changes what a later Modificar
            // sees.
            Erros.Clear();
            Sql = "SELECT * FROM ldp_Estabelecimento " +
                  " WHERE CodEstabel='" + (codEstabelecimento ?? "").Replace("'", "''") + "' ";
            DsEstabelecimento = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.Pesquisar: " + dbAcess.Erros[0].ToString() );
                // A failure gives null rather than an empty DataSet, so callers must check the
                // result before using it.
                return null;
            }

            return DsEstabelecimento;
        }//final Pesquisa

        // Localizar
        public bool Localizar( string Banco )
        {
            DsEstabelecimento = new DataSet();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_Estabelecimento " +
                  " WHERE CodEstabel='" + (CodEstabel ?? "").Replace("'", "''") + "' ";
            DsEstabelecimento = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.Localizar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            // On success every property is overwritten from the stored row, so values assigned
            // before the call are lost.
            if( CarregaAtributos() == false )
            {
                return false;
            }

            return true;

        }//final Localizar

        //============================================================================= ListaEstabelecimento
        public DataSet ListaEstabelecimento( string Banco )
        {
            DsEstabelecimento = new DataSet();
            Erros.Clear();

            // Lists every establishment with no WHERE clause and adds a descricao column, so code
            // 001 with Nome ABC gives "001 - ABC". The result also becomes DsEstabelecimento, so a
            // following Modificar passes Validar if the table has any row.
            Sql = "SELECT codEstabel, nome, CONCAT(codEstabel, ' - ', Nome) as descricao FROM ldp_Estabelecimento ";

            DsEstabelecimento = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Estabelecimento.ListaEstabelecimento: " + dbAcess.Erros[0].ToString() );
                return null;
            }

            return DsEstabelecimento;

        }//final ListaEstabelecimento

        // inclUI dados pelo DATAROW 
        public bool IncluiDados( DataRow drDados, string Banco )
        {

            // Dados is fixed width: 0-2 CodEstabel, 3-42 Nome (40), 43-67 Cidade (25), 68-69
            // Estado (2) and 70-88 CGC (19). Since 70+19=89, a full row has at least 89
            // characters. A row under 3 characters is reported in Erro. Operacao "D" deletes by
            // code alone.
            bool alterar = false;

            //Atribui valores para as variaveis    

            try
            {
                // Substring(0,3) throws ArgumentOutOfRangeException for a shorter Dados. The catch
                // clears Erro and reports the exception message.
                CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3));
            }
            catch( Exception exErro )
            {
                Erro.Clear();
                Erro.Add("Ext-Estabelecimento.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            // se operacao = D = DELETE, exclui o estabelecimento e retorna
            if( drDados["Operacao"].ToString() == "D")
            {
                // A delete needs only the code, so Localizar is skipped.
                if( !Excluir(Banco) )
                {
                    return false;
                }

                return true;

            }

            // A false result just means the code is new and the row will be inserted. The
            // not-found message stays in Erros until Incluir clears it.
            if( Localizar(Banco) )
            {
                alterar = true;
            }

            try
            {

                // These are read only after Localizar because CarregaAtributos overwrites all five
                // properties from the stored row. For an 89-character Dados, Substring(70,19)
                // takes CGC from characters 70 to 88.
                Nome = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,40));
                Cidade = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(43,25));
                Estado = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(68,2));
                CGC = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(70,19));

            }
            catch( Exception exErro )
            {
                // Erro is not cleared here, so a not-found message from Localizar can come before
                // this one. A row between 3 and 88 characters long fails here after the lookup has
                // already run.
                Erro.Add("Ext-Estabelecimento.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            if( !alterar )
            {
                if( !Incluir(Banco) )
                {
                    return false;
                }
            }
            else
            {
                if( !Modificar(Banco) )
                {
                    return false;
                }
            }

            return true;

        }//final IncluiDados

        //============================================================================= CarregaAtributos
        // carrega atributos da tabela ldp_Estabelecimento no DataSet DsEstabelecimento
        private bool CarregaAtributos()
        {

            // An empty DataSet and one with no rows give the same message.
            if( DsEstabelecimento.Tables.Count == 0 )
            {
                Erros.Add( "Estabelecimento.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }
            if( DsEstabelecimento.Tables[0].Rows.Count == 0 )
            {
                Erros.Add( "Estabelecimento.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }

            // Only the first row is read. If one column fails to convert, the properties assigned
            // before it keep their new values and false is returned.
            try
            {
                // Atribui dados as variaveis da tela
                CodEstabel = Funcoes.getString( DsEstabelecimento.Tables[0].Rows[0]["CodEstabel"] );                                       
                Nome = Funcoes.getString( DsEstabelecimento.Tables[0].Rows[0]["Nome"] );
                CGC = Funcoes.getString( DsEstabelecimento.Tables[0].Rows[0]["CGC"] );
                Cidade = Funcoes.getString( DsEstabelecimento.Tables[0].Rows[0]["Cidade"] );
                Estado = Funcoes.getString( DsEstabelecimento.Tables[0].Rows[0]["Estado"] );

            }
            catch( Exception erro )
            {
                Erros.Add( "Estabelecimento.CarregaAtributos: " + erro.Message );
                return false;
            }

            return true;

        }//final CarregaAtributos
        
        
    }//final da classe Estabelecimento
}//final do namespace
