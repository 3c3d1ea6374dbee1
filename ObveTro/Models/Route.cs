using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Entity;

namespace ObveTro.Models
{
    public class Route
    {
               /// <summary>
               /// Travel time in CalculateSpentTimeToDestination is distance in metres divided by
               /// this value, so 200 means 200 metres per minute; 10,000 m gives 50 minutes.
               /// </summary>
               private int VariableTempsDistancia = 200;
        /// <summary>
        /// Minutes added per stop already on a route, both in the travel-time estimate and in the
        /// estimated delivery time.
        /// </summary>
        private int AverageTimeStop = 5;
        /// <summary>
        /// Start of the working day in minutes after midnight: 480 is 08:00, and every route's
        /// Minutes starts here.
        /// </summary>
        private int InitMinutes = 480;
        private DbContextAPI _db = new DbContextAPI();
        //Comandes a assignar 
        private List<TransportOrder> TransportOrders = new List<TransportOrder>();
        //Rutes que s'inicialitzen abans de ser assignades operacions.
        private List<TransportRoute> TransportRoutes = null;
        //Llista per guardar els errors de l'assignació
        private List<string> Errors = new List<string>();
        //0 --> No guardar resultats
        //1 --> Guarda els resultats

        //Metode que inicialitza totes les variables i donen les instruccions per calcular les Rutes
        public List<TransportRoute> Inici(int Save)
        {
            //Generem i agrupem totes les comandes per OrderTransports de tipus: normal o congelats

            GenerateTransportOrders(TransportOrders);
            //Calculem els magatzemsque estan situats mes propers a la ruta i que tenen l'estoc necessari
            GenerateStoreRoutes(TransportOrders);
            //Calculem els vehicles i els drivers que poden repartir les comandes en funció de les seves dimensions i el camió
            GenerateCapablesVehicles(TransportOrders);

                       //Creem les rutes de Transport en funció dels vehicles i el conductor de cada dia de la base de dades
            TransportRoutes = CreateTransportRoutes();
            //Calculem les rutes que són capaces de fer les comandes en funció de la distancia 
            CalculateOrdersRoutes(TransportOrders, TransportRoutes);
            //Inicialitzem una llista temporal per recupear l'estoc de la base de dades----> S'actualitza a la funció UpdateProductItems
            List<Stock> Stocks = new List<Stock>();
            //S'assignen les comandes a les rutes
            AssignRoutesToOrders(Stocks);

            //Desem les rutes a la base de dades en funció de l'execució d petició
            if (Save == 1)
            {
                //Desem totes les rutes creades a la BBDD. S'inclouen tots els detalls.
                foreach (TransportRoute transportRoute in TransportRoutes)
                {
                    // Each route is added and saved in its own SaveChanges call, so a failure
                    // partway leaves the earlier routes already stored.
                    _db.TransportRoutes.Add(transportRoute);
                    _db.SaveChanges();
                }
            }
            
            // Routes are returned whether or not they were saved; with no DriverVehicle rows for
            // today the list is empty and no order is assigned.
            return TransportRoutes;
        }

        //Genera rutes manualment.
        //S'utilitza només per fer proves
        private void provaCalculTemps(List<DriverVehicle> tempVehicles)
        {
            foreach (TransportOrder ot in TransportOrders)
            {
                foreach (DriverVehicle dv in tempVehicles)
                {
                    if (CanVehicleTranportPackage(ot, dv.Vehicle))
                    {
                        if (ot.CapableVehicles == null)
                            ot.CapableVehicles = new List<Vehicle>();

                        ot.CapableVehicles.Add(dv.Vehicle);
                    }
                }
            }
        }

        //Genera les comandes de transport ha d'entregar cada dia.
        //Les comandes es separen en funcio de si son productes congelats o no.
        //Com a màxim una empresa pot repartit  al dia amb una comanda congelada i el restant normal
        private void GenerateTransportOrders(List<TransportOrder> TransportOrders)
        {
            //Agafem totes les comandes que encara no s'han repartit en base als detalls
            List<Order> orders = _db.Orders.Include("Customer").Include("OrderDetails").Include("OrderDetails.Product").Where(m => m.Delivery == null).ToList();


            // otn holds the normal part and otr the refrigerated part of one order, so each order
            // yields at most two transport orders.
            TransportOrder otn, otr; //Inicialitzem un OrderTransport
            foreach (Order order in orders)
            {//Desem la comanda temporal en normal i una altra de refrigerada per poder desar els que pertoquin al OrdersTransport
                // Reset for each order so details from different orders never share a transport
                // order.
                otn = null; otr = null;
                //De cada comanda agafem el detall de la comanda i instanciem tantes comandes de transport com tipus de comandes hi ha.
                foreach (OrderDetail orderDetail in order.OrderDetails)
                {
                    AddOrderDetail(ref otn, ref otr, orderDetail, order);
                }

                //A la comanda de tipus normal s'han afegit els OrderDetails 
                if (otn != null)
                    TransportOrders.Add(otn);

                //A la comanda de tipus Refrigerada s'han afegit els OrderDetails 
                if (otr != null)
                    TransportOrders.Add(otr);
            }

        }


        //Assigna el OrderDetail a la OrderTransport de tipus que correspongui
        private void AddOrderDetail(ref TransportOrder ot1, ref TransportOrder ot2, OrderDetail od, Order order)
        {
            //Si no es congelada agafem el OrderDetail la va a lInstanciar 1 i li afegirem el detall
            if (!od.Product.Refrigerated)
            {

                // Type 1 is normal, created lazily so an order with no normal products gets no
                // type 1 transport order.
                if (ot1 == null)
                    ot1 = CreateOrderTransport(order, 1);

                ot1.OrderDetails.Add(od);
                // Volume is Width * Height * Depth * Quantity, in the product's own units; 2 items
                // of 10x20x30 add 12,000.
                ot1.Volume += od.Product.Width * od.Product.Height * od.Product.Depth * od.Quantity;
                ot1.Weight += od.Product.Weight * od.Quantity;
            }
            else
            {
                // Type 2 is refrigerated; CanVehicleTranportPackage only matches it to
                // refrigerated vehicles.
                if (ot2 == null)
                    ot2 = CreateOrderTransport(order, 2);

                ot2.OrderDetails.Add(od);
                ot2.Volume += od.Product.Width * od.Product.Height * od.Product.Depth * od.Quantity;
                ot2.Weight += od.Product.Weight * od.Quantity;
            }
        }

        //Instanciem una comanda de comanda de transport de forma genèrica.
        private TransportOrder CreateOrderTransport(Order order, int type)
        {
            return new TransportOrder()
            {
                TranportOrderId = Guid.NewGuid(),
                OrderId = order.OrderId,
                OrderTranportType = type,
                Order = order,
                DeliveryDate = null,
                OrderDetails = new List<ObveTro.Models.OrderDetail>()
            };
        }

        //Calculem i creem les rutes potencials de cada comanda        
        private void GenerateStoreRoutes(List<TransportOrder> TransportOrders)
        {
            // Any failure here, including a coordinate that fails to parse in CalculateDistance,
            // is recorded in Errors and passed on, so no routes are computed without StoreRoutes.
            try
            {
                List<Store> stores = _db.Stores.Where(m => m.Active == true).ToList<Store>();
                List<StoreRoute> sr = null; double diferenciaRuta;
                StoreRoute sr2;
                foreach (TransportOrder ot in TransportOrders)
                {
                    sr = new List<StoreRoute>();
                    foreach (Store st in stores)
                    {
                        diferenciaRuta = CalculateDistance(ot, st, 'M');
                        sr2 = new StoreRoute();
                        sr2.Distance = diferenciaRuta;
                        sr2.StoreRouteId = st.StoreId;
                        sr2.Store = st;
                        sr2.StoreCapable = CheckStoreCapable(st, ot);
                        sr.Add(sr2);
                    }
                    // Sorts by Distance through StoreRoute.CompareTo, so the nearest store comes
                    // first whether or not it has stock.
                    sr.Sort();
                    ot.StoreRoutes = new List<StoreRoute>();
                    ot.StoreRoutes = sr;
                }
            }
            catch (Exception e)
            {
                Errors.Add("Error al Pas 2" + e.Message);
                throw;
            }
        }

        //Fem un check per saber si el magatzem pot servir els productes que esta servit
        private bool CheckStoreCapable(Store store, TransportOrder to)
        {
            // Queries the database once per store and per transport order.
            List<Stock> stocks = _db.Stocks.Where(m => m.StoreId == store.StoreId).ToList<Stock>();
            int quantity;
            foreach (OrderDetail od in to.OrderDetails)
            {
                //Recuperem l'estoc disponible als magatzes 
                quantity = stocks.Where(m => m.ProductId == od.ProductId).Select(m => m.Items).FirstOrDefault();
                //Si l'estoc es inferior a la quantitat servida marcarem el magatzem amb estoc False
                if (od.Quantity > quantity)
                    return false;
            }
            return true;
        }

        //El primer que tenim que fer es calcular quin vehicle i conductor està disponible avui dia.
        //Per tant extreiem la relació de vehicle i conductor del dia d'avui i mirem quins 
        //poden fer els repartiment dels productes
        //Calcular les distances és un procés molt lent per implementar en la base de dades lo 
        //*El que farem serà només calcular la distancia amb les comandes exportades
        private void GenerateCapablesVehicles(List<TransportOrder> TransporOrders)
        {
            List<DriverVehicle> tempVehicles;
            // Only pairs whose Date equals today's date at midnight are read; Date must be stored
            // without a time part to match.
            DateTime dt = DateTime.Now.Date;

            //Recuperem la ruta de treball de la data actual
            tempVehicles = _db.DriverVehicles
                 .Include("Driver.Employee")
                 .Include("Vehicle")
                 .Where(m => m.Date == dt).ToList<DriverVehicle>();

           

            foreach (TransportOrder ot in TransportOrders)
            {
                foreach (DriverVehicle dv in tempVehicles)
                {
                    // A vehicle is added once for each DriverVehicle row it appears in today, so
                    // duplicates are possible.
                    if (CanVehicleTranportPackage(ot, dv.Vehicle))
                    {
                        if (ot.CapableVehicles == null)
                            ot.CapableVehicles = new List<Vehicle>();

                        ot.CapableVehicles.Add(dv.Vehicle);
                    }
                }
            }
        }


        //Mirem tots els ordes details per saber si el camió pot suportar el pes i el volum de totes les comandes
        private bool CanVehicleTranportPackage(TransportOrder ot, Vehicle vehicle)
        {
            // Totals are recomputed here rather than taken from ot.Volume and ot.Weight.
            double volume = 0; double weight = 0;
            //SI és tipus 1 (Normal) ha de ser un vehicle no refrigerat 
            if ((ot.OrderTranportType == 1 && vehicle.Refrigerated) ||
               ot.OrderTranportType == 2 && !vehicle.Refrigerated)
                return false;

            //MIrem un a un els OrderDetails que l filtrem per capacitat del vehicle
            //Deixem passar els OrderDetails que poden
            foreach (OrderDetail od in ot.OrderDetails)
            {
                // Each single product must fit the vehicle in every dimension, without turning it.
                if (od.Product.Height > vehicle.MaxHeight || od.Product.Depth > vehicle.MaxDepth || od.Product.Width > vehicle.MaxWidth)
                    return false;
                else
                {
                    volume += od.Product.Height * od.Product.Width * od.Product.Depth * od.Quantity;
                    weight += od.Product.Weight * od.Quantity;
                }
            }

            //Comprobem si els orderDetails passen el filtre han de complir també que el pes, el volum o l'alçada màxims permesos pel vehicle
            //Si el volum permès dels ordersDetails es superior a les mides màximes del vehicle 
            if (volume > vehicle.MaxWidth * vehicle.MaxHeight * vehicle.MaxDepth || weight > vehicle.MaxWeight * 1000)
                return false;

            return true;
        }

        //Crear les rutes Globals en funcio del vehicle i les comandes 
        private List<TransportRoute> CreateTransportRoutes()
        {
            List<TransportRoute> tp = new List<TransportRoute>();
            List<DriverVehicle> tempVehicles;
            TransportRoute tr;
            DateTime dt = DateTime.Now.Date;
            //Recuperem el vehicle, el magatzem i el driver del dia
            tempVehicles = _db.DriverVehicles
                        .Include("Driver.Employee")
                        .Include("Vehicle")
                        .Where(m => m.Date == dt).ToList<DriverVehicle>();

            //Creem una ruta per cada vehicle a repartir
            foreach (DriverVehicle dv in tempVehicles)
            {
                tr = new TransportRoute();
                tr.TransportRouteId = Guid.NewGuid();
                //Guardem el posisonament de la ruta
                tr.Code = tp.Count + 1;
                tr.Date = DateTime.Now.Date;
                tr.Name = "Ruta " + tr.Code.ToString();
                tr.Minutes = InitMinutes;
                tr.StopNumbers = 0;
                tr.TransportOrder = new List<TransportOrder>();
                tr.Store = dv.Vehicle.Store;
                // The route position starts at the vehicle's store and then moves to each assigned
                // customer, so distances are always measured from the last stop.
                tr.Latitude = Aux.ConverStringPositionToDouble(dv.Vehicle.Store.Latitude);
                tr.Longitude = Aux.ConverStringPositionToDouble(dv.Vehicle.Store.Longitude);
                tr.Volume = 0;
                tr.Weight = 0;
                // Vehicle holds the DriverVehicle pair, not the Vehicle itself; matching uses
                // Vehicle.Vehicle.
                tr.Vehicle = dv;

                tp.Add(tr);
            }

            return tp;
        }

        //Calcula les rutes que són capable de servir les comandes

        private void CalculateOrdersRoutes(List<TransportOrder> transportOrders, List<TransportRoute> transporRoutes)
        {
            foreach (TransportOrder ot in TransportOrders)
            {
                // The result is discarded; this loop only computes times.
                GetTimeToRoute(ot, TransportRoutes);
            }
        }

        //Torna les rutes que estan asociades a una comanda, tindran un temps i una distància
        private List<TimeToDestination> GetTimeToRoute(TransportOrder transportOrder, List<TransportRoute> TransportRoutes)
        {
            List<TimeToDestination> timeToDestinations = new List<TimeToDestination>();
            TimeToDestination ttd;

            foreach (TransportRoute transportRoute in TransportRoutes)
            {
                if (transportOrder.CapableVehicles != null && transportOrder.CapableVehicles.Contains(transportRoute.Vehicle.Vehicle))
                {
                    ttd = new TimeToDestination();
                    ttd.Distance = CalculateDistance(transportOrder, transportRoute, 'M');
                    ttd.TransportRoute = transportRoute;
                    ttd.Time = CalculateSpentTimeToDestination(ttd.Distance, transportRoute.StopNumbers);
                    timeToDestinations.Add(ttd);
                }
            }

            // Returns null rather than an empty list when no route's vehicle can take the order.
            if (timeToDestinations.Count == 0)
                return null;

            timeToDestinations.Sort();
            return timeToDestinations;
        }

        //Assigna les comndes a les diferents rutes segons el proximitat de la comanda l'estoc i la seva capacitat
        private void AssignRoutesToOrders(List<Stock> Stocks)
        {
            //Mentre hi hagin comandes sense assignar
            while (TransportOrders.Count(m => m.Assigned == false && m.CapableVehicles != null && m.CapableVehicles.Count > 0) > 0)
            {
                List<TimeToDestination> timeOrderTr;
                bool assigned = false;

                //Mirem les comandes de transport que les llistem per temps
                foreach (TransportRoute tr in TransportRoutes)
                {

                    //Mirem el temps que triga a arribar a les comandes so i mirem quina és la comanda besta
                    timeOrderTr = GetTimeToOrder(tr, TransportOrders);

                    //Guardem el temps que triga la comanda amb ruta des de la base fins a la comanda
                    tr.NextDestinations = timeOrderTr;

                    //Si la ruta té comandes factibles 
                    if (tr.NextDestinations != null && tr.NextDestinations.Count > 0)
                    {
                        //Actualitzem la ruta i la comanda de transport acceptada per la ruta
                        TimeToDestination ttd = tr.NextDestinations.First();
                        ttd.TransportOrder.Assigned = true;
                        assigned = true;

                        // ttd.Time already includes StopNumbers * AverageTimeStop.
                        int time = tr.Minutes + ttd.Time;
                        // Estimated time is today's midnight plus minutes; with Minutes 480, Time
                        // 50 and no stops it is 09:10.
                        ttd.TransportOrder.EstimatedDate = DateTime.Now.Date.AddMinutes(time);

                        tr.TransportOrder.Add(ttd.TransportOrder);
                        tr.Weight += ttd.TransportOrder.Weight;
                        tr.Volume += ttd.TransportOrder.Volume;
                        tr.VehicleId = tr.Vehicle.VehicleId;
                        tr.StopNumbers += 1;
                        tr.Latitude = Aux.ConverStringPositionToDouble(ttd.TransportOrder.Order.Customer.Latitude);
                        tr.Longitude = Aux.ConverStringPositionToDouble(ttd.TransportOrder.Order.Customer.Longitude);
                        // Only travel time is added to the route clock: the stop time in ttd.Time,
                        // which the next ttd.Time counts again, is taken off.
                        tr.Minutes = tr.Minutes + ttd.Time - AverageTimeStop * (tr.StopNumbers - 1);
                        tr.NextDestinations = null;

                        //Actualitzem els OrderDetails per saber el Magatzem que repartirà cada producte
                        // StoreRoutes is sorted by distance: the products come from the nearest store with the stock.
                        Guid storeId = ttd.TransportOrder.StoreRoutes.First(m => m.StoreCapable).Store.StoreId;
                        foreach (OrderDetail od in ttd.TransportOrder.OrderDetails)
                        {
                            //Reduïm l'estoc del magatzem i marquem a la comanda de quin magatzem es borren els productes.
                            UpdateProductItems(Stocks, new List<OrderDetail> { od }, storeId);
                            od.StoreId = storeId;
                        }

                    }

                }

                // Orders that no route has room for, or that no store has the stock for, stay unassigned.
                if (!assigned)
                    break;

            }
        }

        //Torna el temps que tardaria un a ruta a efectuar un repartiment
        private List<TimeToDestination> GetTimeToOrder(TransportRoute transportRoute, List<TransportOrder> orderTransports)
        {
            List<TimeToDestination> timeToDestination = new List<TimeToDestination>();
            TimeToDestination ttd;
            //Busquem la comanda externa o eprema també i després mirem quina arriba primer
            foreach (TransportOrder ot in orderTransports)
            {
                // Only unassigned orders this route's vehicle can carry in the room left on the
                // route, and that a store has the stock for.
                Vehicle vehicle = transportRoute.Vehicle.Vehicle;
                if (ot.Assigned == false && ot.CapableVehicles != null && ot.CapableVehicles.Contains(vehicle)
                    && transportRoute.Weight + ot.Weight <= vehicle.MaxWeight * 1000
                    && transportRoute.Volume + ot.Volume <= vehicle.MaxWidth * vehicle.MaxHeight * vehicle.MaxDepth
                    && ot.StoreRoutes.Any(m => m.StoreCapable))
                {
                    ttd = new TimeToDestination();
                    ttd.Distance = CalculateDistance(ot, transportRoute, 'M');
                    ttd.TransportOrder = ot;
                    ttd.Time = CalculateSpentTimeToDestination(ttd.Distance, transportRoute.StopNumbers);
                    timeToDestination.Add(ttd);
                }
            }
            // Sorted by Time, so the quickest order comes first; distances that round to equal
            // minutes keep no defined order.
            timeToDestination.Sort();
            return timeToDestination;
        }

        //Torna el temps estimat que tardaria una comanda 
        private int CalculateSpentTimeToDestination(double distance, int previousStops)
        {
            // Truncates to whole minutes; 10,999 m with 2 prior stops gives 54 + 10 = 64.
            int time = (int)((distance / VariableTempsDistancia) + previousStops * AverageTimeStop);
            return time;
        }

        //Actualitzar l'estoc dels magatzems un cop decidides les rutes
        private void UpdateProductItems(List<Stock> stocks, List<OrderDetail> orderDetails, Guid storeId)
        {
            Stock aux, newStock;
            //Como quiero que no se me mueva el storeId de cara a la funcion lambda guardo su valor en una variable que no se mueve
            Guid storeFunctional = storeId;

            foreach (OrderDetail od in orderDetails)
            {
                // Copied storeId is used in the lambda; stocks starts empty, so rows are created
                // on the first use of each store and product.
                aux = stocks.Where(m => m.StoreId == storeFunctional && m.ProductId == od.ProductId).FirstOrDefault();
                //Si l'estoc no es null assignem la quantitat que hem de treure de l'estoc que té el magatzem
                if (aux != null)
                    aux.Items += od.Quantity;
                else
                {
                    newStock = new Stock();
                    newStock.ProductId = od.ProductId;
                    newStock.StoreId = storeFunctional;
                    newStock.Items = od.Quantity;
                    stocks.Add(newStock);
                }
            }
        }

        //Calcula la distància d'una comanda a una ruta
        private double CalculateDistance(TransportOrder ot, TransportRoute ruta, char unit)
        {
            double latitude1 = Aux.ConverStringPositionToDouble(ot.Order.Customer.Latitude);
            double longitude1 = Aux.ConverStringPositionToDouble(ot.Order.Customer.Longitude);
            double latitude2 = ruta.Latitude;
            double longitude2 = ruta.Longitude;

            return CalculateDistance(latitude1, longitude1, latitude2, longitude2, unit);
        }

        //Calcula la distància d'una comanda a un magatzem
        private double CalculateDistance(TransportOrder ot, Store store, char unit)
        {
            try
            {
                double latitude1 = Aux.ConverStringPositionToDouble(ot.Order.Customer.Latitude);
                double longitude1 = Aux.ConverStringPositionToDouble(ot.Order.Customer.Longitude);
                double latitude2 = Aux.ConverStringPositionToDouble(store.Latitude);
                double longitude2 = Aux.ConverStringPositionToDouble(store.Longitude);

                return CalculateDistance(latitude1, longitude1, latitude2, longitude2, unit);
            }
            catch (Exception e)
            {
                Errors.Add("Mètode CalculateDistance:" + e.Message);
                // Rethrows with the original message and inner exception, losing the original
                // exception object and stack.
                throw new Exception(e.Message, e.InnerException);
            }

        }

        private double CalculateDistance(double latitude1, double longitude1, double latitude2, double longitude2, char unit)
        {
            double d2r = Math.PI / 180; // Constante para transformar de grados a radianes
            //Convertim la latitud i la longitud a radians
            latitude1 *= d2r;
            longitude1 *= d2r;
            latitude2 *= d2r;
            longitude2 *= d2r;

            double earth = 6378.137; // Radio del planeta tierra en kilómetros

            double dif = longitude2 - longitude1; 
            // Spherical law of cosines; rounding can push the Acos argument just above 1 for
            // identical points, giving NaN.
            double distance = Math.Acos(Math.Sin(latitude1) * Math.Sin(latitude2) + Math.Cos(latitude1) * Math.Cos(latitude2) * Math.Cos(dif)) * earth;

            // NaN is treated as zero distance, which covers identical positions.
            if (Double.IsNaN(distance))
                distance = 0;

            if (unit == 'K')
            {
                return (distance);
            }
            else if (unit == 'M')
            {
                return (distance * 1000.0);
            }
            else
            {
                // Any unit other than 'K' or 'M' gives 0, which would make every destination look
                // equally near.
                return 0;
            }
        }
    }
}
